namespace DE.Velmerix.UniConf.Gui.Controller.Stp
{
    /// <summary>
    /// One entry of a capability that a connected logger reports (see
    /// <see cref="ConnDeviceInfo.Capabilities"/>).
    /// </summary>
    public class CapabilityEntry
    {
        /// <summary>
        /// The version of the capability; for capability 35 (flash routine) a version above 1
        /// selects the version-3 flash routine.
        /// </summary>
        public int Version { get; set; }
    }
}
