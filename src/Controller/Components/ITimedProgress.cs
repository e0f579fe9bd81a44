using System;

namespace DE.Velmerix.UniConf.Gui.Controller.Components
{
    /// <summary>
    /// Interface an Controller / Classes übergeben,
    /// damit diese den Fortschrittsbalken im Statusbar
    /// steuern können.
    /// </summary>
    public interface ITimedProgress
    {
        /// <summary>
        /// InitProgress resets the progress state; TimeCalcEnabled turns the remaining-time
        /// estimate on.
        /// </summary>
        event EventHandler<TimedProgressEventArgs> TimedProgress;
        void InitProgress();

        bool TimeCalcEnabled { get; set; }
        string Caption { get; set; }
    }
}
