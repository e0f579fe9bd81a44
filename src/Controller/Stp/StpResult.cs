/*
 * Result codes from two ranges: byte-sized codes, mostly in 0x90 to 0xFF, and COM_ codes counted
 * in decimal from 500.
 */
namespace DE.Velmerix.UniConf.Gui.Controller.Stp
{
    public enum StpResult
    {
        /// <summary>
        /// ECU_OK and COM_OK are both 0; for a zero value, ToString may return either name, so
        /// compare values, not names.
        /// </summary>
        ECU_OK =  0,
        /// <summary>
        /// NO_ERROR is 0xA0, not zero, so testing against ECU_OK does not accept it.
        /// </summary>
        NO_ERROR                = 0xA0,
        BUSY_ERROR              = 0xA1,
        COMMAND_IN_PROGRESS     = 0xA2,
        LOW_RESOURCES           = 0xA3,
        USER_ABORT              = 0xA4,
        /// <summary>
        /// NOT_INITIALIZED_ERROR is 0x90, below the 0xA0 block, though it is listed inside it.
        /// </summary>
        NOT_INITIALIZED_ERROR   = 0x90,
        PARAMETER_ERROR         = 0xB0,
        XSTP_NOT_SUPPORTED      = 0xB1,
        CHECKSUM_ERROR          = 0xB2,
        LENGTH_ERROR            = 0xB3,
        RECEIVE_ERROR           = 0xB4,
        TIMEOUT_ERROR           = 0xB5,
        /// <summary>
        /// 0xB6, 0xC7 and 0xCB have no member, so such raw values cast to an unnamed result.
        /// </summary>
        ADDRESS_ERROR           = 0xB7,
        TEL_TOO_LONG_ERROR      = 0xB8,
        FILE_ERROR              = 0xB9,
        FILE_SYNTAX_ERROR       = 0xBA,
        FILE_CHECKSUM_ERROR     = 0xBB,
        WRONG_IF_FF_COMB_ERROR  = 0xBC,
        SPEED_SETTING_ERROR     = 0xBD,
        SYNCH_ERROR             = 0xBE,
        SYNCH_TIMEOUT_ERROR     = 0xBF,
        NW_BUFFER_FULL_ERROR    = 0xC0,
        NW_WRONG_READOUT_TEL_ERROR = 0xC1,
        ECU_CHECKSUM_ERROR      = 0xC2,
        ECU_LENGTH_ERROR        = 0xC3,
        ECU_RECEIVE_ERROR       = 0xC4,
        ECU_TIMEOUT_ERROR       = 0xC5,
        ECU_TRANSMIT_ERROR      = 0xC6,
        ECU_TEL_TOO_LONG_ERROR  = 0xC8,
        CAN_SEQUENCE_ERROR      = 0xC9,
        CAN_FORMAT_ERROR        = 0xCA,
        CAN_RECEIVE_ERROR       = 0xCC,
        CAN_TIMEOUT_ERROR       = 0xCD,
        CAN_MESSAGE_LOST        = 0xCE,
        DAUGHTERBOARD_ERROR     = 0xCF,
        DATA_ERROR              = 0xE0,
        WRONG_MODULE_ERROR      = 0xF0,
        UNKNOWN_COMMAND         = 0xFF,

        COM_OK                  = 0,
        /// <summary>
        /// COM_ codes run from 500 to 509, above 0xFF = 255, so they cannot clash with any
        /// byte-sized code.
        /// </summary>
        COM_OPEN_FAILED         = 500,
        COM_DCB_FAILED          = 501,
        COM_NOT_MOUNTED         = 502,
        COM_TIMEOUT             = 503,
        COM_TIMEOUTS_FAILED     = 504,
        COM_BAUD_FAILED         = 505,
        COM_READ_FAILED         = 506,
        COM_WRITE_FAILED        = 507,
        COM_UNEXPECTED_CHAR     = 508,
        COM_WRONG_BAUDRATE      = 509,
    }
}
