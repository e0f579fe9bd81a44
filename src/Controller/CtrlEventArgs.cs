/*
 * Event data that carries the kind of a controller event, fixed when it is built.
 */
using System;

namespace DE.Velmerix.UniConf.Gui.Controller
{
    public class CtrlEventArgs : EventArgs
    {
        public CtrlEventArgs(EventKind eventKind)
        {
            EventKind = eventKind;
        }

        public EventKind EventKind { get; }
    }
}
