/*
 * Attribute kinds numbered 0 to 4: a value, an entry, or all events, DAQs or entries.
 */
namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    public enum eDeviceAttributeType
    {
        VALUE = 0,
        ENTRY = 1,
        ALL_EVENTS = 2,
        ALL_DAQS = 3,
        ALL_ENTRIES = 4
    }
}
