using DE.Velmerix.UniConf.Gui.Controller.Cond;

namespace DE.Velmerix.UniConf.Gui.Controller.SendGrp
{
    /// <summary>
    /// A group of CAN messages the logger sends while its trigger is on.
    /// </summary>
    public class SendGrpCtrl
    {
        public TriggerCtrl Trigger { get; }
    }

    /// <summary>
    /// Sends stimulation messages to a sensor.
    /// </summary>
    public class StimulationGrpCtrl : SendGrpCtrl
    {
    }

    /// <summary>
    /// Sends signals as CAN messages.
    /// </summary>
    public class SignalSendGrpCtrl : SendGrpCtrl
    {
    }
}
