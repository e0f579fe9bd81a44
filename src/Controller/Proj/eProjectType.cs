using SmartAssembly.Attributes;

namespace DE.Velmerix.UniConf.Gui.Controller.Proj
{
    [DoNotObfuscateType]
    public enum eProjectType
    {
        /// <summary>
        /// No system access in case of simulated system
        /// </summary>
        Local,
        /// <summary>
        /// Hardware with LAN, ModemMobile, WLAN, MedAP
        /// </summary>
        FleetNetwork,
        /// <summary>
        /// Hardware with CardReader, Uni-CS USB, SKlib
        /// </summary>
        FleetCard
    }
}
