using DE.Velmerix.UniConf.Gui.Controller.Conf;

namespace DE.Velmerix.UniConf.Gui.View.Conf
{
    /// <summary>
    /// Tree node of the measurement configurations.
    /// </summary>
    public class VConfigurations : TreeElementFixedName
    {
        private readonly ConfigurationsCtrl configs;

        public VConfigurations(TreeElement parent, ConfigurationsCtrl configs) : base(parent)
        {
            this.configs = configs;
        }
    }
}
