/*
 * Licensable options numbered 0 upward in order; inserting a member renumbers every later one.
 */
namespace DE.Velmerix.UniConf.Gui.Controller.Proj
{
    public enum eOptionLicense
    {
        CCP,
        XCP,
        J1939_1,
        J1939_2,
        KWP,
        OBD2,
        BlockRead,
        SeedKey,
        SensorStim,
        CANSend,
        GPS,
        DataUpload,
        MedapProto
    }
}
