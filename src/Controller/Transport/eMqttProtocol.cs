namespace DE.Velmerix.UniConf.Gui.Controller.Transport
{
    /// <summary>
    /// MQTT protocol
    /// </summary>
    public enum eMqttProtocol
    {
        /// <summary>
        /// This is the only member, so its value is 0, the same as an unset value.
        /// </summary>
        SECURE_MQTT
    }
}
