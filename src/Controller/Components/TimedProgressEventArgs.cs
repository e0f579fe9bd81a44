using System;

namespace DE.Velmerix.UniConf.Gui.Controller.Components
{
    /// <summary>
    /// Progress of a long action, with the time it started so that a display can estimate the
    /// time left. A listener sets <see cref="Cancel"/> to stop the action.
    /// </summary>
    public class TimedProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Which times a display shows: none, the time gone (Time1), or the time gone and the
        /// time left (Time2).
        /// </summary>
        public enum TimeLabels
        {
            None,
            Time1,
            Time2
        }

        public TimedProgressEventArgs(int currentProgress, int maxProgress, DateTime start, TimeLabels labels)
        {
            CurrentProgress = currentProgress;
            MaxProgress = maxProgress;
            Start = start;
            Labels = labels;
        }

        public int CurrentProgress { get; }
        public int MaxProgress { get; }
        public DateTime Start { get; }
        public TimeLabels Labels { get; }
        public string Caption { get; set; }
        public bool Cancel { get; set; }
    }
}
