namespace DE.Velmerix.UniConf.Gui.Controller.SigSrc
{
    /// <summary>
    /// Defines the mode of a communication. 
    /// 
    /// <para>Some ECUs specify different modes for different sampling and communication rates (i.e. the Bosch ME7. It can
    /// be determined via XCP if the ECU is able to handle it).</para>
    /// </summary>
    public enum eBurstMode
    {
        /// <summary>
        /// No special mode supported by ECU.
        /// </summary>
        BURST = 0,

        /// <summary>
        /// ECU supports burst/aggregate mode. 
        /// <para>Low rate bypass and standard measurement will be sampled and send via aggregated responses.</para>
        /// </summary>
        ALTERNATE = 1
    }
}
