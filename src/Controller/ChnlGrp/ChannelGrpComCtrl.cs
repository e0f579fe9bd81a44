using System;
using System.Collections.Generic;
using DE.Velmerix.UniConf.Gui.Controller.SigSrc;

namespace DE.Velmerix.UniConf.Gui.Controller.ChnlGrp
{
    /// <summary>
    /// A channel group: the signals it records.
    /// </summary>
    public class ChannelGrpComCtrl
    {
        public bool IsActive { get; }
        public IEnumerable<SignalCtrl> Channels { get; } = new List<SignalCtrl>();
    }

    public class TriggerableObjectChangedEventArgs : EventArgs
    {
    }
}
