/*
 * Groups limit constants as Min/Max/Def triples for CCP and conversion settings, in which each
 * default lies within its minimum and maximum. It also holds target file-name patterns and an
 * obsolete set of logger-type masks. All members are compile-time constants, so their values are
 * copied into the code that uses them.
 */
using System;

namespace DE.Velmerix.UniConf.Gui.Controller.Constants
{
    public static class CCP
    {
        #region Precept

        public const uint CmdTimeoutMin = 25;
        public const uint CmdTimeoutMax = 65000;
        /// <summary>
        /// The command-timeout default is tied to the minimum, so both equal 25.
        /// </summary>
        public const uint CmdTimeoutDef = CmdTimeoutMin;

        /// <summary>
        /// The life-guard limits are ushort; the maximum of 65000 stays below the ushort limit of
        /// 65535.
        /// </summary>
        public const ushort LifeGuardRateMin = 1000;
        public const ushort LifeGuardRateMax = 65000;
        public const ushort LifeGuardRateDef = 5000;
        #endregion
    }

    /// <summary>
    /// Obsolete with true, so any reference to this class is a compile error.
    /// </summary>
    [Obsolete ("Klasse muss noch aktualisiert werden.", true)]
    public static class LOGGERTYPES
    {
        #region Precept

        /// <summary>
        /// Classic is an eLoggerType formed by casting a raw 64-bit mask and not from named
        /// members.
        /// </summary>
        public const DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType Classic = (DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType)0x000FFFFFF0000000UL;

        /// <summary>
        /// Professional is the bitwise OR of the listed eLoggerType members.
        /// </summary>
        public const DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType Professional = DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType.Art1130101 |
            DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType.Art1130201 | DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType.Art1130301 |
            DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType.Art1130401 | DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType.Art1130402 |
            DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType.Art1130501 | DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType.Art1130502 |
            DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType.Art1130601 | DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType.Art1130602 |
            DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType.Art1130701 | DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType.Art1130801 |
            DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType.Art1130802 | DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType.Art1130901 |
            DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType.Art1130911 | DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType.Art1131401 |
            DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType.Art1131601 | DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType.Art1131701 |
            DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType.Art1131801 | DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType.Art1131901 |
            DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType.Art1270404 | DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType.Art1271001 |
            DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType.Art1271002 | DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType.Art1271003 |
            DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType.Art1271004 | DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType.Art1271005 |
            DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType.Art1271006 | DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType.Art1271104 |
            DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType.Art1271201;

        public const DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType ProfessionalDORRAVEX = (DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType)0xFF00000000000000UL;

        /// <summary>
        /// All sets every bit of the 64-bit literal.
        /// </summary>
        public const DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType All = (DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType)0xFFFFFFFFFFFFFFFFUL;

        public const DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType None = DE.Velmerix.UniConf.Gui.Controller.Proj.eLoggerType.None;
        #endregion
    }

    public static class CONV
    {
        #region Precept

        public const uint DownloadScheduleMin = 10;
        /// <summary>
        /// Evaluates to 43200, so the download schedule ranges from 10 to 43200 with a default of
        /// 600.
        /// </summary>
        public const uint DownloadScheduleMax = 12 * 60 * 60;
        public const uint DownloadScheduleDef = 10 * 60;

        public const uint DownloadDelayMin = 1;
        public const uint DownloadDelayMax = 10000;
        public const uint DownloadDelayDef = 1;

        public const uint DownloadRetryScheduleMin = 10;
        /// <summary>
        /// Evaluates to 3600, with a default of 60.
        /// </summary>
        public const uint DownloadRetryScheduleMax = 1 * 60 * 60;
        public const uint DownloadRetryScheduleDef = 1 * 60;

        public const uint DownloadMaxRetriesMin = 1;
        public const uint DownloadMaxRetriesMax = 1000;
        public const uint DownloadMaxRetriesDef = 10;

        public const uint CleanScheduleMin = 10;
        /// <summary>
        /// Evaluates to 259200, with a default of 7200.
        /// </summary>
        public const uint CleanScheduleMax = 3 * 24 * 60 * 60;
        public const uint CleanScheduleDef = 2 * 60 * 60;

        public const uint CleanAgeLimitMin = 10;
        /// <summary>
        /// Evaluates to 34,560,000 with a default of 8,640,000; both fit comfortably in uint.
        /// </summary>
        public const uint CleanAgeLimitMax = 400 * 24 * 60 * 60;
        public const uint CleanAgeLimitDef = 100 * 24 * 60 * 60;

        public const uint CleanDelayMin = 1;
        public const uint CleanDelayMax = 10000;
        public const uint CleanDelayDef = 1;

        /// <summary>
        /// The four patterns share a serial-number folder and a start-time prefix. They differ only
        /// in the CHG or MSG infix and in the extension: DAT for both MDF variants, CSV or ASC
        /// otherwise.
        /// </summary>
        public const string TargetFilePatternSignalMDF = "{Device.SERNO}/{StartTime:YYYYMMDD_hhmmss_s6}_CHG_{group}.DAT";
        public const string TargetFilePatternSignalCSV = "{Device.SERNO}/{StartTime:YYYYMMDD_hhmmss_s6}_CHG_{group}.CSV";
        public const string TargetFilePatternMessageMDF = "{Device.SERNO}/{StartTime:YYYYMMDD_hhmmss_s6}_MSG_{group}.DAT";
        public const string TargetFilePatternMessageASC = "{Device.SERNO}/{StartTime:YYYYMMDD_hhmmss_s6}_MSG_{group}.ASC";
        #endregion
    }
}
