/*
 * Identifiers for measurement state items, from current time to data size; None, at zero, names no
 * item.
 */
namespace DE.Velmerix.UniConf.Gui.Controller.Display
{
    public enum eMeasureStateId
    {
        None,
        CurrentTime,
        StartCounter,
        StartReason,
        StartDelayed,
        StopDelayed,
        IgnitionActive,
        Active,
        Duration,
        DataSize
    }
}
