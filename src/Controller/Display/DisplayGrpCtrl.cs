namespace DE.Velmerix.UniConf.Gui.Controller.Display
{
    /// <summary>
    /// A group of signals shown live.
    /// </summary>
    public class DisplayGrpCtrl
    {
    }

    /// <summary>
    /// A display group published to an MQTT broker.
    /// </summary>
    public class MqttChannelDisplayGrpCtrl : DisplayGrpCtrl
    {
    }
}
