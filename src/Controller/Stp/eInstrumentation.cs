namespace DE.Velmerix.UniConf.Gui.Controller.Stp
{
    /// <summary>
    /// The log type of a data logger: <see cref="InstrumentationInfo.LogType"/>, the LT column of
    /// DataLoggerCapabilities. The values are stored in the instrumentation bytes and must not be
    /// renumbered.
    /// </summary>
    public enum eInstrumentation
    {
        /// <summary>
        /// Standard logger: the UC2P models (SSL family UC2P126… included) and all UniCAN 3
        /// models. Only this type gets the USB basic and virtual signal licences by default.
        /// </summary>
        USBCAN2 = 0,
        /// <summary>
        /// The UC2S models (UC2S121…, and UC2S1351501 of the SSL family): no USB basic and
        /// virtual signal licences by default; the logger view counts them as loggers in a
        /// housing for high currents.
        /// </summary>
        USBCAN2_SSL = 1,
        /// <summary>
        /// The LLX logger ART1330101 (customer specific, outside the UC2P/UC2S models): no USB
        /// basic and virtual signal licences by default.
        /// </summary>
        LLX = 2
    }
}
