/*
 * Contract for a conversion process that can be started and stopped, reports whether it is running
 * or present, and raises progress and finished events.
 */
using System;

namespace DE.Velmerix.UniConf.Gui.Controller.Conv
{
    public interface IDnvProcessControl
    {
        int CurrentProgress { get; }

        bool DnvRunning { get; }

        bool DnvProcessPresent { get; }

        int StartProcessing();

        int StopProcessing();

        event EventHandler<DnvProgressEventArgs> Progress;

        event EventHandler<DnvFinishedEventArgs> Finished;
    }
}
