using DE.Velmerix.UniConf.Gui.Controller.Conf;

namespace DE.Velmerix.UniConf.Gui.Controller.Components
{
    /// <summary>
    /// Lets child controls reach their owning configuration.
    /// </summary>
    public interface IGetConfigurationCtrl
    {
        /// <summary>
        /// Return a reference to this Configuration.
        /// </summary>
        ConfigurationCtrl Config { get; }
    }
}
