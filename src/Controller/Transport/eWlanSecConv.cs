using DE.Velmerix.UniConf.Base.Model;

namespace DE.Velmerix.UniConf.Gui.Controller.Transport
{
    /// <summary>
    /// The WLAN security of the model as the editor's choice (both enums have the same values).
    /// </summary>
    public static class eWlanSecConv
    {
        public static eWlanSec ToWlanSec(eWlanSecurity security)
        {
            return (eWlanSec)security;
        }
    }
}
