using System;
using System.Linq;
using DE.Velmerix.UniConf.Base.Interfaces;
using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Base.Storage.Implementation.LoggerConfig;
using DE.Velmerix.UniConf.Gui.Controller.Cond;
using DE.Velmerix.UniConf.Gui.Controller.Intf;
using DE.Velmerix.UniConf.Gui.Controller.SigOut;

namespace DE.Velmerix.UniConf.Gui.Controller.Conf
{
    /// <summary>
    /// Controller of one measurement configuration: its name and file name, the parts the
    /// analyzer and the logger checks walk, and the GUID of the file written to the loggers.
    /// </summary>
    [Serializable]
    public class ConfigurationCtrl : Ctrl, IComparable
    {
        private readonly RecordingConfiguration config;
        private ConfigurationAnalyzer features;

        public ConfigurationCtrl(ConfigurationsCtrl parent, RecordingConfiguration config)
            : base(parent)
        {
            Model = this.config = config;
            ChannelGrps = new ChannelGrpsCtrl();
            MessageGrps = new MessageGrpsCtrl();
            SendGrps = new SendGrpsCtrl();
            DisplayGrps = new DisplayGrpsCtrl();
            Conditions = new ConditionsCtrl();
            RtcUpdate = new RtcUpdateCtrl();
            WocConfig = new WocConfigCtrl();
            SignalOutputs = new SignalOutputsCtrl(config.Outputs.Select(o => new SignalOutputCtrl(o)).ToList());
            Interfaces = new InterfacesCtrl(
                config.Interfaces.Where(i => i.HWInterface is Can).Select(i => new CanInterfaceCtrl(i)).ToList(),
                config.Interfaces.Where(i => i.HWInterface is Ethernet).Select(i => new EthInterfaceCtrl(i)).ToList());
        }

        public event EventHandler<ConfigurationEventArgs> ConfigChanged;

        public override string Name
        {
            get => config.Name;
            set
            {
                if (ConfigurationsCtrl.CheckConfigName(value, Parent as ConfigurationsCtrl, this) == null)
                {
                    config.Name = value;
                    OnConfigChanged(EventKind.SiblingsChange);
                }
            }
        }

        public string FileName
        {
            get => config.FileName;
            set
            {
                if (ConfigurationsCtrl.CheckConfigFilename(value, Parent as ConfigurationsCtrl, this) == null)
                {
                    config.FileName = value;
                    OnConfigChanged(EventKind.LocalChange);
                }
            }
        }

        /// <summary>
        /// The GUID of the configuration file of the UniCAN 2 and SSL loggers.
        /// </summary>
        public string ConfGuid => Rec09Creator.GetGuid(config, false).ToString();

        /// <summary>
        /// The GUID of the configuration file of the UniCAN 3 loggers.
        /// </summary>
        public string ConfGuid3 => Rec09Creator.GetGuid(config, true).ToString();

        /// <summary>
        /// The API level the configuration needs on a UniCAN 2 logger; 0: none beyond the first.
        /// </summary>
        public int ApiLevel => 0;

        /// <summary>
        /// The API level the configuration needs on a UniCAN 3 logger; 0: none beyond the first.
        /// </summary>
        public int ApiLevel3 => 0;

        /// <summary>
        /// What the configuration uses, analyzed when first asked for after a change.
        /// </summary>
        public ConfigurationAnalyzer Features => features ?? (features = new ConfigurationAnalyzer(this));

        public ChannelGrpsCtrl ChannelGrps { get; }
        public MessageGrpsCtrl MessageGrps { get; }
        public SendGrpsCtrl SendGrps { get; }
        public DisplayGrpsCtrl DisplayGrps { get; }
        public ConditionsCtrl Conditions { get; }
        public RtcUpdateCtrl RtcUpdate { get; }
        public WocConfigCtrl WocConfig { get; }
        public SignalOutputsCtrl SignalOutputs { get; }
        public InterfacesCtrl Interfaces { get; }

        /// <summary>
        /// Wake-up at set times.
        /// </summary>
        public bool AutoWakeEnable => false;

        /// <summary>
        /// The condition belongs to this configuration.
        /// </summary>
        public bool IsUsedCondition(ConditionCtrl condition)
        {
            return Conditions.ConditionCtrls.Contains(condition);
        }

        public ConfigurationOverview GetConfigurationOverview(Rec09Overview overview)
        {
            return new ConfigurationOverview(Name, overview.Guid);
        }

        /// <summary>
        /// Called when the project summary was saved.
        /// </summary>
        public void Saved()
        {
        }

        public void OnConfigChanged(EventKind kind)
        {
            features = null;
            SetModified();
            ConfigChanged?.Invoke(this, new ConfigurationEventArgs(this, kind));
        }

        public int CompareTo(object obj)
        {
            return obj is ConfigurationCtrl other ? string.Compare(Name, other.Name, StringComparison.CurrentCulture) : 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                ConfigChanged = null;
        }
    }
}
