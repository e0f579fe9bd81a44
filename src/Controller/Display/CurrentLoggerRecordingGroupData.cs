namespace DE.Velmerix.UniConf.Gui.Controller.Display
{
    /// <summary>
    /// The live figures of one recording group as the logger reports them.
    /// </summary>
    internal class CurrentLoggerRecordingGroupData : ICurrentLoggerRecordingGroupData
    {
        public CurrentLoggerRecordingGroupData(int grpNumber)
        {
            GrpNumber = grpNumber;
        }

        public uint DataThrougput { get; set; }

        public bool DataThroughputValid { get; set; }

        public uint PretriggerSize { get; set; }

        public uint DataSize { get; set; }

        public bool DataLost { get; set; }

        public bool TriggerActive { get; set; }

        public int GrpNumber { get; }
    }
}
