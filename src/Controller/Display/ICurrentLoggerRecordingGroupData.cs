/*
 * Settable live figures for one recording group: throughput, sizes, and data-loss and trigger
 * flags; GrpNumber alone is read-only.
 */
namespace DE.Velmerix.UniConf.Gui.Controller.Display
{
    public interface ICurrentLoggerRecordingGroupData
    {
        uint DataThrougput { get; set; }

        bool DataThroughputValid { get; set; }

        uint PretriggerSize { get; set; }

        uint DataSize { get; set; }

        bool DataLost { get; set; }

        bool TriggerActive { get; set; }

        int GrpNumber { get; }
    }
}
