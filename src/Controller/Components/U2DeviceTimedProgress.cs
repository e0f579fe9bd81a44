using System;
using System.Collections.Generic;
using System.Resources;
using DE.Velmerix.Library.U2Library;
using DE.Velmerix.UniConf.Gui.Controller.Components.Encryption;
using DE.Velmerix.UniConf.Gui.Controller.Proj;

namespace DE.Velmerix.UniConf.Gui.Controller.Components
{
    /// <summary>
    /// A device connection that reports its progress as <see cref="ITimedProgress"/> and answers
    /// a protected logger's request for its AES key with the key of the project's logger of that
    /// serial number.
    /// </summary>
    public class U2DeviceTimedProgress : U2Device, ITimedProgress
    {
        private static readonly ResourceManager res = new ResourceManager(typeof(U2DeviceTimedProgress));

        private readonly Func<string, DataLoggerCtrl> findLogger;
        private DateTime start = DateTime.MinValue;

        #region Captions

        public static string U2DeactComm => res.GetString("U2DeactComm");
        public static string U2FormatCard => res.GetString("U2FormatCard");
        public static string U2InitCard => res.GetString("U2InitCard");
        public static string U2WriteConfig => res.GetString("U2WriteConfig");
        public static string U2TransferFirmware => res.GetString("U2TransferFirmware");
        public static string U2FlashFirmware => res.GetString("U2FlashFirmware");
        public static string U2StartMeasurement => res.GetString("U2StartMeasurement");
        public static string U2StopMeasurement => res.GetString("U2StopMeasurement");

        #endregion

        #region Constructors

        /// <summary>
        /// For a logger of the project, found by the serial number the device reports.
        /// </summary>
        public U2DeviceTimedProgress(IReadOnlyDictionary<string, DataLoggerCtrl> loggers, bool timeCalcEnabled)
            : this(serialNo => loggers != null && loggers.TryGetValue(serialNo ?? string.Empty, out DataLoggerCtrl l) ? l : null, timeCalcEnabled)
        {
        }

        /// <summary>
        /// For this logger.
        /// </summary>
        public U2DeviceTimedProgress(DataLoggerCtrl logger, bool timeCalcEnabled)
            : this(serialNo => logger, timeCalcEnabled)
        {
        }

        private U2DeviceTimedProgress(Func<string, DataLoggerCtrl> findLogger, bool timeCalcEnabled)
        {
            this.findLogger = findLogger;
            TimeCalcEnabled = timeCalcEnabled;
            GetKeyAndIVEvent += AnswerKey;
            ProgressEvent += ForwardProgress;
        }

        #endregion

        #region ITimedProgress

        public event EventHandler<TimedProgressEventArgs> TimedProgress;

        public bool TimeCalcEnabled { get; set; }

        public string Caption { get; set; }

        /// <summary>
        /// The next progress report starts the clock anew.
        /// </summary>
        public void InitProgress()
        {
            start = DateTime.MinValue;
        }

        #endregion

        #region Results

        /// <summary>
        /// The incident a device result stands for (code 513 with the result's name, as for a
        /// failed device session); null for success.
        /// </summary>
        public static Notification TranslateResult(U2Result result)
        {
            return result == U2Result.RES_NO_ERROR
                ? null
                : new Notification(Notification.eSeverity.Error, 513, string.Empty, string.Empty, result.ToString());
        }

        #endregion

        #region Device events

        private void AnswerKey(object sender, U3GetAesKeyAndIVEventArgs e)
        {
            DataLoggerCtrl logger = findLogger(e.SerialNo);
            if (logger != null && logger.DeviceEncrypted && !string.IsNullOrEmpty(logger.DevicePassword))
            {
                AesStream.DoHash(logger.DeviceEncrStrength, logger.DevicePassword, null, out byte[] key, out byte[] iv);
                e.Key = key;
                e.IV = iv;
            }
        }

        /// <summary>
        /// Hands a progress report on; a listener's Cancel stops the operation.
        /// </summary>
        private void ForwardProgress(object sender, U2ProgressEventArgs e)
        {
            if (start == DateTime.MinValue)
                start = DateTime.Now;
            TimedProgressEventArgs args = new TimedProgressEventArgs((int)e.CurrentProgress, (int)e.MaxProgress, start,
                TimeCalcEnabled ? TimedProgressEventArgs.TimeLabels.Time2 : TimedProgressEventArgs.TimeLabels.Time1) { Caption = Caption };
            TimedProgress?.Invoke(this, args);
            e.Continue &= !args.Cancel;
        }

        #endregion
    }
}
