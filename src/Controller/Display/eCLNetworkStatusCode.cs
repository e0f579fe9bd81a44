/*
 * Network status codes, one value at a time rather than flags, grouped by name prefix into EFM_,
 * EUT_ and EPC_ codes plus reserved X_RES slots. Apart from IDLE (0) and EFM_SHUTDOWN (1), the
 * members cover every value from 0x20 to 0x63, 32 to 99, exactly once; 2 to 31 and anything above
 * 99 have no name, so casting such a raw value gives an unnamed enum value that Enum.IsDefined
 * rejects.
 */
namespace DE.Velmerix.UniConf.Gui.Controller.Display
{
    public enum eCLNetworkStatusCode : uint
    {
        IDLE                = 0x00000000,
        EFM_SHUTDOWN        = 0x00000001,
        /// <summary>
        /// Members are ordered by prefix group, not by value: EFM_MQTTCERTERROR at 0x49 sits
        /// between 0x01 and 0x58.
        /// </summary>
        EFM_MQTTCERTERROR   = 0x00000049,
        EFM_EMERGUPD        = 0x00000058,
        EFM_MQTTFAIL        = 0x00000059,
        EFM_INTERNALERR     = 0x0000005a,
        EFM_NOWLANLIC       = 0x0000005f,
        EFM_INVTRC          = 0x00000060,
        EFM_NOMDPLIC        = 0x00000061,
        EFM_CERTERR         = 0x00000062,
        /// <summary>
        /// EUT_ codes from 0x28 to 0x31 run one after another in value order, each one higher than
        /// the last.
        /// </summary>
        EUT_COMPILINGTASKS  = 0x00000028,
        EUT_WAITINGRES      = 0x00000029,
        EUT_CONNECTING      = 0x0000002a,
        EUT_WRITINGSOM      = 0x0000002b,
        EUT_CHECKUPDTIMM    = 0x0000002c,
        EUT_UPLOAD          = 0x0000002d,
        EUT_FINALIZE        = 0x0000002e,
        EUT_CHECKUPDTDEL    = 0x0000002f,
        EUT_DISCONNECT      = 0x00000030,
        EUT_RESULTS         = 0x00000031,
        /// <summary>
        /// The EUT_ERR block continues without a gap from 0x32 to 0x44, 19 codes.
        /// </summary>
        EUT_ERRMODEM        = 0x00000032,
        EUT_ERRSIM          = 0x00000033,
        EUT_ERRSIMPIN       = 0x00000034,
        EUT_ERRPUKREQ       = 0x00000035,
        EUT_ERRPPP          = 0x00000036,
        EUT_ERRSRVLOGIN     = 0x00000037,
        EUT_ERRSRVREAD      = 0x00000038,
        EUT_ERRSRVWRITE     = 0x00000039,
        EUT_ERRSRVCHKSUM    = 0x0000003a,
        EUT_ERRTRCFG        = 0x0000003b,
        EUT_ERRRSRCBUSY     = 0x0000003c,
        EUT_ERRCONNECT      = 0x0000003d,
        EUT_ERRACCTECH      = 0x0000003e,
        EUT_ERRUPLOAD       = 0x0000003f,
        EUT_ERRDOWNLOAD     = 0x00000040,
        EUT_UPLABORTED      = 0x00000041,
        EUT_ERRHOST         = 0x00000042,
        EUT_ERRINTFDN       = 0x00000043,
        EUT_ERRDCENT        = 0x00000044,
        EUT_INFMODEMP       = 0x00000046,
        EUT_UPLOADCERTERROR = 0x00000047,
        EUT_INFNETCON	    = 0x00000048,
        EUT_INTERNALERR     = 0x0000005b,
        /// <summary>
        /// EPC_ codes take 0x50 to 0x53 and 0x5c; the values between belong to X_RES and EFM_
        /// members.
        /// </summary>
        EPC_CONNECTED       = 0x00000050,
        EPC_USBCOMM         = 0x00000051,
        EPC_CONNLOCK        = 0x00000052,
        EPC_CONNULOCK       = 0x00000053,
        EPC_INTERNALERR     = 0x0000005c,
        /// <summary>
        /// The digits in each X_RES name are the member's value in decimal: X_RES032 is 0x20 = 32
        /// and X_RES069 is 0x45 = 69.
        /// </summary>
        X_RES032            = 0x00000020,
        X_RES033            = 0x00000021,
        X_RES034            = 0x00000022,
        X_RES035            = 0x00000023,
        X_RES036            = 0x00000024,
        X_RES037            = 0x00000025,
        X_RES038            = 0x00000026,
        X_RES039            = 0x00000027,
        X_RES069            = 0x00000045,
        X_RES074            = 0x0000004a,
        X_RES075            = 0x0000004b,
        X_RES076            = 0x0000004c,
        X_RES077            = 0x0000004d,
        X_RES078            = 0x0000004e,
        X_RES079            = 0x0000004f,
        X_RES084            = 0x00000054,
        X_RES085            = 0x00000055,
        X_RES086            = 0x00000056,
        X_RES087            = 0x00000057,
        X_RES093            = 0x0000005d,
        X_RES094            = 0x0000005e,
        X_RES099            = 0x00000063
    }
}
