using System;
using System.Collections.Generic;
using System.Globalization;
using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.Controller.Stp;

namespace DE.Velmerix.UniConf.Gui.Controller.Display
{
    /// <summary>
    /// What a connected logger reports while it runs: connection, measurement state, device,
    /// network and application status and its recording groups, read over the service protocol
    /// on the logger's port. <see cref="Refresh"/> reads them again.
    /// </summary>
    public class LoggerDisplayDataCtrl : IDisposable
    {
        private readonly DataLoggerCtrl logger;
        private UniCAN2Stp stp = new UniCAN2Stp();

        public LoggerDisplayDataCtrl(DataLoggerCtrl logger)
        {
            this.logger = logger;
            Refresh();
        }

        public string SerialNum => logger.SerialNum;

        /// <summary>
        /// Disconnected when the logger is not connected; then nothing else is read.
        /// </summary>
        public eConnectionStatus ConnectionStatus { get; private set; }

        /// <summary>
        /// The measurement values in the order of their ids: CurrentTime (DateTime), StartCounter
        /// (uint), StartReason (<see cref="CLDeviceStartReason"/>), StartDelayed, StopDelayed,
        /// IgnitionActive and Active (bool).
        /// </summary>
        public SortedDictionary<eMeasureStateId, object> MeasureState { get; } = new SortedDictionary<eMeasureStateId, object>();

        public CLDeviceType DeviceType { get; private set; }

        public CLDeviceVariant DeviceVariant { get; private set; }

        public eCLNetworkStatusCode NetworkStatus { get; private set; }

        public eCLAppliStatusMaskType AppliStatus { get; private set; }

        public IList<ICurrentLoggerRecordingGroupData> RecordingGroups { get; } = new List<ICurrentLoggerRecordingGroupData>();

        /// <summary>
        /// Reads everything again from the logger.
        /// </summary>
        public void Refresh()
        {
            MeasureState.Clear();
            RecordingGroups.Clear();
            DeviceType = CLDeviceType.Unknown;
            DeviceVariant = CLDeviceVariant.Unknown;
            NetworkStatus = eCLNetworkStatusCode.IDLE;
            AppliStatus = eCLAppliStatusMaskType.Idle;
            ConnectionStatus = eConnectionStatus.Disconnected;

            if (!CompleteControl.DeviceInfoList.TryGetValue(logger.SerialNum, out ConnDeviceInfo info))
            {
                return;
            }
            stp.Connect(info.Port);
            if (!stp.Connected || !stp.GetRtc(out DateTime now))
            {
                return;
            }

            bool measuring = stp.ReadStatus("Measuring") != 0;
            ConnectionStatus = measuring ? eConnectionStatus.Running : eConnectionStatus.Connected;
            MeasureState[eMeasureStateId.CurrentTime] = now;
            MeasureState[eMeasureStateId.StartCounter] = stp.ReadStatus("StartCounter");
            MeasureState[eMeasureStateId.StartReason] = (CLDeviceStartReason)stp.ReadStatus("StartReason");
            MeasureState[eMeasureStateId.StartDelayed] = stp.ReadStatus("StartDelayed") != 0;
            MeasureState[eMeasureStateId.StopDelayed] = stp.ReadStatus("StopDelayed") != 0;
            MeasureState[eMeasureStateId.IgnitionActive] = stp.ReadStatus("IgnitionActive") != 0;
            MeasureState[eMeasureStateId.Active] = measuring;

            DeviceType = logger.IsUniCan3 ? CLDeviceType.U3 : CLDeviceType.Unknown;
            DeviceVariant = (CLDeviceVariant)stp.ReadStatus("DeviceVariant");
            NetworkStatus = (eCLNetworkStatusCode)stp.ReadStatus("NetworkStatus");
            AppliStatus = (eCLAppliStatusMaskType)stp.ReadStatus("AppliStatus");

            uint groups = stp.ReadStatus("Groups");
            for (int n = 1; n <= groups; n++)
            {
                string prefix = "Group" + n.ToString(CultureInfo.InvariantCulture) + ".";
                RecordingGroups.Add(new CurrentLoggerRecordingGroupData(n)
                {
                    DataSize = stp.ReadStatus(prefix + "DataSize"),
                    PretriggerSize = stp.ReadStatus(prefix + "PretriggerSize"),
                    DataThrougput = stp.ReadStatus(prefix + "DataThrougput"),
                    // the throughput is only meaningful while the logger records
                    DataThroughputValid = measuring,
                    TriggerActive = stp.ReadStatus(prefix + "TriggerActive") != 0,
                    DataLost = stp.ReadStatus(prefix + "DataLost") != 0
                });
            }
        }

        public void Dispose()
        {
            stp?.Dispose();
            stp = null;
        }
    }
}
