using System;
using System.Collections.Generic;
using DE.Velmerix.UniConf.Gui.Controller.ChnlGrp;
using DE.Velmerix.UniConf.Gui.Controller.Cond;
using DE.Velmerix.UniConf.Gui.Controller.Display;
using DE.Velmerix.UniConf.Gui.Controller.Intf;
using DE.Velmerix.UniConf.Gui.Controller.MsgGrp;
using DE.Velmerix.UniConf.Gui.Controller.SendGrp;
using DE.Velmerix.UniConf.Gui.Controller.SigOut;

namespace DE.Velmerix.UniConf.Gui.Controller.Conf
{
    // The parts of a measurement configuration that the analyzer and the logger checks walk.
    // The groups and conditions stay empty: a configuration is created from a logger-type
    // preset, which has interfaces, triggers and outputs only.

    public class ChannelGrpsCtrl
    {
        public IEnumerable<ChannelGrpComCtrl> ChannelGrps { get; } = new List<ChannelGrpComCtrl>();
    }

    public class MessageGrpsCtrl
    {
        public IEnumerable<MessageGrpCtrl> MsgGrps { get; } = new List<MessageGrpCtrl>();
    }

    public class SendGrpsCtrl
    {
        public IEnumerable<SendGrpCtrl> SendGrps { get; } = new List<SendGrpCtrl>();
    }

    public class DisplayGrpsCtrl
    {
        public IEnumerable<DisplayGrpCtrl> DisplayGroups { get; } = new List<DisplayGrpCtrl>();
    }

    public class ConditionsCtrl
    {
        public IEnumerable<ConditionCtrl> ConditionCtrls { get; } = new List<ConditionCtrl>();
    }

    /// <summary>
    /// Setting the logger's clock while recording; off in a preset.
    /// </summary>
    public class RtcUpdateCtrl
    {
        public bool Active { get; }
        public eRtcUpdateSource Source { get; }
    }

    /// <summary>
    /// Wake-on-CAN; off in a preset.
    /// </summary>
    public class WocConfigCtrl
    {
        public bool Enabled { get; }
        public bool NoMessageLost { get; }
    }

    public class SignalOutputsCtrl
    {
        public SignalOutputsCtrl(IList<SignalOutputCtrl> outputs)
        {
            OutputsC = outputs;
        }

        public IEnumerable<SignalOutputCtrl> OutputsC { get; }
    }

    public class InterfacesCtrl
    {
        public InterfacesCtrl(IList<CanInterfaceCtrl> can, IList<EthInterfaceCtrl> eth)
        {
            CanInterfacesList = can;
            EthInterfacesList = eth;
        }

        public IEnumerable<CanInterfaceCtrl> CanInterfacesList { get; }
        public IEnumerable<EthInterfaceCtrl> EthInterfacesList { get; }
    }

    public class ConfigurationEventArgs : CtrlEventArgs
    {
        public ConfigurationEventArgs(ConfigurationCtrl sender, EventKind eventKind)
            : base(eventKind)
        {
            Sender = sender;
        }

        public ConfigurationCtrl Sender { get; }
    }

    /// <summary>
    /// What a configuration file written for a logger holds.
    /// </summary>
    public class ConfigurationOverview
    {
        public ConfigurationOverview(string name, Guid guid)
        {
            Name = name;
            Guid = guid;
        }

        public string Name { get; }
        public Guid Guid { get; }
    }
}
