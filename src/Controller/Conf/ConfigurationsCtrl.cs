/*
 * Manages the configuration controllers of one project summary. The constructor wraps each stored
 * recording configuration in a child ConfigurationCtrl, sorts the list, and subscribes to each
 * child's ConfigChanged event. When one child reports a sibling change, the event is passed on as
 * a local change to every other child. Creating, importing and deleting configurations update both
 * the project summary model and the child list, drop the cached index map, and call
 * OnConfigsChanged, which marks the controller modified. Static helpers validate names and build
 * preset configurations whose CAN, Ethernet and digital output interfaces depend on the logger
 * type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.Diagnostics.CodeAnalysis;

// Velmerix
using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Base.Storage;
using DE.Velmerix.UniConf.Base.Storage.Implementation;
using DE.Velmerix.UniConf.GuiBase.Utils;

// Gui
using DE.Velmerix.UniConf.Gui.Controller.Components.Encryption;
using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.Properties;
using DE.Velmerix.UniConf.Gui.Controller.Conf;
using DE.Velmerix.UniConf.Gui.Controller.Constants;
using DE.Velmerix.UniConf.Base.Interfaces;


namespace DE.Velmerix.UniConf.Gui.Controller.Conf
{
    #region class ConfigurationsCtrl
    /// <summary>
    /// Owns its child ConfigurationCtrl instances: it subscribes to each child's ConfigChanged when
    /// adding it, and DeleteConfig and Dispose unsubscribe and dispose them.
    /// </summary>
    [Serializable]
    public class ConfigurationsCtrl : Ctrl
    {
        #region constants
        /// <summary>
        /// Composite format for digital output names; CreateNewDigitalOut fills it with a one-based
        /// number, so index 0 gives DigOut1.
        /// </summary>
        private const string DigitalOutTemplate = "DigOut{0}";
        #endregion

        #region fields
        /// <summary>
        /// The model whose Configurations are wrapped and to which new or imported configurations
        /// are added.
        /// </summary>
        private readonly ProjectSummary projectSummary;

        /// <summary>
        /// Shared by all instances and static helpers; supplies the validation messages and the
        /// default new name.
        /// </summary>
        private static readonly ResourceManager res = new ResourceManager(typeof(ConfigurationsCtrl));
        /// <summary>
        /// Child controllers in sorted order after construction, with later additions appended at
        /// the end; GetIndexOf derives positions from this order.
        /// </summary>
        private readonly List<ConfigurationCtrl> configs;
        /// <summary>
        /// Lazily built map from controller to list position; null means it must be rebuilt, and
        /// CreateConfig, AddConfig and DeleteConfig reset it to null.
        /// </summary>
        private Dictionary<ConfigurationCtrl, int> cfgIdxList;
        #endregion


        #region public methods
        // constructor creates controller and its managed data object
        public ConfigurationsCtrl(ProjectSummaryCtrl parent, ProjectSummary projectSummary)
            : base(parent)
        {
            // The base Model and the local field refer to the same project summary instance.
            Model = this.projectSummary = projectSummary;

            this.configs = new List<ConfigurationCtrl>();
            // create controller for each project summary configuration
            foreach (RecordingConfiguration cfgInProj in projectSummary.Configurations)
            {
                // Each child receives this controller as its parent.
                var cfgc = new ConfigurationCtrl(this, cfgInProj);
                this.configs.Add(cfgc);
                // Lets HandleChildrensEvents relay sibling changes; DeleteConfig and Dispose
                // remove this subscription.
                cfgc.ConfigChanged += this.HandleChildrensEvents;
            }
            // List.Sort uses the default comparer of ConfigurationCtrl, so the order comes from
            // that comparison and not from the order in the project summary.
            this.configs.Sort();
        }
        #endregion

        #region ConfigsChanged event

        /// <summary>
        /// Marked obsolete with error set, so any use of this event elsewhere fails to compile; it
        /// hides an inherited member of the same name, and its empty accessors ignore
        /// subscriptions.
        /// </summary>
        [Obsolete("Event is not supported.", true)]
        public new event EventHandler ConfigsChanged
        {
            add { }
            remove { }
        }

        /// <summary>
        /// handler or events of the children configurationCtrl
        /// </summary>
        protected void HandleChildrensEvents(object sender, ConfigurationEventArgs e)
        {
            // Besides NoChange, every kind other than SiblingsChange also falls through without
            // action.
            if (e.EventKind == EventKind.NoChange) return;
            // With children A, B and C, a SiblingsChange whose e.Sender is B calls
            // OnConfigChanged(LocalChange) on A and C only; the check uses e.Sender by reference,
            // not the sender parameter.
            if (e.EventKind == EventKind.SiblingsChange)
            {
                // send a ConfigurationEventArgs.LocalChange event to all children (that are no senders of the event)
                foreach (ConfigurationCtrl cfgc in this.configs)
                    if (!ReferenceEquals(cfgc, e.Sender))
                        cfgc.OnConfigChanged(EventKind.LocalChange);
            }
        }
        #endregion

        #region properties
        /// <summary>
        /// Gets the configuration controllers.
        /// </summary>
        /// <value>The configuration controllers.</value>
        public IEnumerable<ConfigurationCtrl> Configs
        {
            [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Type is visible")]
            get
            {
                // Yields the list lazily and exposes no way to modify it; changing the list while
                // a caller is still enumerating makes the List enumerator throw
                // InvalidOperationException.
                foreach (var cfgc in this.configs)
                {
                    yield return(cfgc);
                }
            }
        }
        /// <summary>
        /// Gets the res: resource manager for internationalization.
        /// </summary>
        /// <value>The resource manager</value>
        public static ResourceManager Res { get { return res; } }

        #endregion


        #region public methods
        /// <summary>
        /// Gets the index of given ConfigurationCtrl
        /// </summary>
        /// <param name="cfgc">configurationController for that the index is to determine</param>
        /// <param name="ignoreSingle">if set to <c>true</c> [ignore single configuration].</param>
        /// <returns></returns>
        public int GetIndexOf(ConfigurationCtrl cfgc, bool ignoreSingle)
        {
            // Rebuilds the map on the first call after a reset; positions follow list order, so
            // for [A, B, C] the indices are A=0, B=1, C=2.
            if (this.cfgIdxList == null)
            {
                this.cfgIdxList = new Dictionary<ConfigurationCtrl, int>();
                int i = 0;
                foreach (ConfigurationCtrl c in this.configs)
                { this.cfgIdxList.Add(c, i++); }
            }
            // in the case there is only one conf return no index
            if (ignoreSingle && this.cfgIdxList.Count == 1)
            { return(-1); }
            // A controller not in the map also yields -1, the same value as the
            // single-configuration case.
            if (this.cfgIdxList.ContainsKey(cfgc))
            { return(this.cfgIdxList[cfgc]); }
            return(-1);
        }

        /// <summary>
        /// Checks the name of the config.
        /// </summary>
        /// <returns>NULL or error string if error is found</returns>
        public static string CheckConfigName(string name, ConfigurationsCtrl cfgs, ConfigurationCtrl cfg)
        {
            // Returns the message of the first failing rule, checked in order: empty, longer than
            // 32 characters, a character from the set passed to HasIllegalChars, then a duplicate
            // name; null means the name is acceptable.
            if (name.IsNullOrEmpty())
            { return(res.GetString("ErrNameEmpty")); }
            if (name.Length>32)
            { return(res.GetString("ErrNameLong")); }
            if(name.HasIllegalChars(@".,;/&?*"))
            { return(res.GetString("ErrNameChar")); }
            // Passing null for cfgs skips the duplicate check. Because cfg is skipped by
            // reference, keeping a configuration's own current name passes. The comparison is
            // invariant and case-sensitive, so "Cfg" and "cfg" do not clash.
            if(cfgs != null)
            {
                foreach (ConfigurationCtrl c in cfgs.configs)
                {
                    if(!ReferenceEquals(c, cfg) && String.Compare(c.Name, name, System.StringComparison.InvariantCulture) == 0)
                    { return(res.GetString("ErrNameDup")); }
                }
            }
            return(null);
        }
        /// <summary>
        /// Checks the configuration file name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="cfgs">The CFGS.</param>
        /// <param name="cfg">The CFG.</param>
        /// <returns></returns>
        public static string CheckConfigFilename(string name, ConfigurationsCtrl cfgs, ConfigurationCtrl cfg)
        {
            // Same order of checks as CheckConfigName, but allows up to 1024 characters, and the
            // character set leaves out the dot so names such as "X.CFG" pass.
            if (name.IsNullOrEmpty())
            {
                return(res.GetString("ErrNameEmpty"));
            }
            if (name.Length > 1024)
            {
                return(res.GetString("ErrNameLong"));
            }
            if (name.HasIllegalChars(@",;/&?*"))
            {
                return(res.GetString("ErrNameChar"));
            }
            // File names are compared case-insensitively, so "A.CFG" clashes with another
            // configuration's "a.cfg"; cfg itself is skipped by reference.
            if (cfgs != null)
            {
                foreach (ConfigurationCtrl c in cfgs.configs)
                {
                    if (!ReferenceEquals(c, cfg) && String.Compare(c.FileName, name, System.StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        return(res.GetString("ErrNameDup"));
                    }
                }
            }
            return(null);
        }

        /// <summary>
        /// check each configuration if error occurs
        /// </summary>
        /// <param name="incidents"></param>
        public override void CheckErrors(INotificationCollection incidents)
        {
            // Each child reports into the same incidents collection, in list order.
            foreach (var cfg in this.configs)
            { cfg.CheckErrors(incidents); }
        }

        /// <summary>
        /// check each configuration if error occurs. Checks also the referencies to the given logger
        /// </summary>
        /// <param name="incidents"></param>
        /// <param name="datalogger"></param>
        public override void CheckErrors(INotificationCollection incidents, DataLoggerCtrl datalogger)
        {
            // Same as above, but each child also checks its references to the given data logger.
            foreach (var cfg in this.configs)
            { cfg.CheckErrors(incidents, datalogger); }
        }

        /// <summary>
        /// called if project is saved
        /// </summary>
        public void Saved()
        {
            // Forwards the save notification to every child so each can update its own state.
            foreach (var cfgc in this.configs)
            {
                cfgc.Saved();
            }
        }

        /// <summary>
        /// Builds a preset for the logger type, makes the given name unique against existing
        /// controllers, adds the model to the project summary, and only then wraps it in a
        /// controller. Any exception is swallowed and null is returned.
        /// </summary>
        public ConfigurationCtrl CreateConfig(string name, eLoggerType loggerType)
        {
            ConfigurationCtrl res = null;
            try
            {
                var c = GetPreSetConfiguration(loggerType);
                string newName = Ctrl.GetNewName(name, this.configs);
                c.Name = newName;
                // The file name always follows the unique name; if GetNewName returned "Config2",
                // FileName becomes "Config2.CFG".
                c.FileName = newName + ".CFG";
                this.projectSummary.AddConfiguration(c);
                res = new ConfigurationCtrl(this, c);
                this.configs.Add(res);
                res.ConfigChanged += this.HandleChildrensEvents;
            }
            catch
            { res = null; }
            // Runs after the try block, so the index map is reset and the controller is marked
            // modified whether or not creation succeeded.
            if (this.cfgIdxList != null)
            { this.cfgIdxList.Clear(); }
            this.cfgIdxList = null;
            this.OnConfigsChanged(EventKind.ParentChange);
            return(res);
        }

        /// <summary>
        /// Imports a configuration file from the given URI and appends it as a new child; returns
        /// null if nothing was loaded or an error occurred.
        /// </summary>
        public ConfigurationCtrl AddConfig(string uri)
        {
            if (this.cfgIdxList != null)
            { this.cfgIdxList.Clear(); }
            this.cfgIdxList = null;
            ConfigurationCtrl res = null;
            try
            {
                bool compr, enc;
                // Fills compr and enc for the file; these decide whether a password is requested
                // and how the protected stream is read.
                LoadSaveHelper.GetCompressEnc(uri, ApplicationResources.DropImportConfigurationExt, out compr, out enc);
                string pwd = null;
                IConfigStorage storage = null;
                // A password is requested only for encrypted files. If the user declines, storage
                // stays null and the method returns null without logging.
                if (!enc || Control.AskForPasswort(false, out pwd))
                {
                    using (var stream = new LoadFromProtectedStream(Control.ProjEncrStrength, uri, pwd, compr))
                    {
                        storage = StorageFactory<IConfigStorage>.GetStorage(stream, new Uri(uri).ToString());
                    }
                }
                // The null-conditional operator turns a missing storage into a null configuration,
                // which skips the add step.
                RecordingConfiguration cfg = storage?.Load();
                if (cfg != null)
                { // change name an filename
                    // The imported name is replaced by a unique one and the file name is derived
                    // from it, so the name stored in the file is not kept as is.
                    string newName = Ctrl.GetNewName(cfg.Name, this.configs);
                    cfg.Name = newName;
                    cfg.FileName = newName + ".CFG";
                    this.projectSummary.AddConfiguration(cfg);
                    res = new ConfigurationCtrl(this, cfg);
                    this.configs.Add(res);
                    res.ConfigChanged += this.HandleChildrensEvents;
                    // Here the controller is marked modified only when a configuration was
                    // actually added.
                    this.OnConfigsChanged(EventKind.ParentChange);
                }
            }
            catch(Exception excp)
            {
                res = null;
                // Any exception during reading or loading is logged with its message, and the
                // method returns null.
                Control.Log(CtrlLogLevel.Error, excp.Message);
            }
            return(res);
        }

        public void SaveConfig(ConfigurationCtrl config) { }

        public void RemoveConfig(ConfigurationCtrl config) { }

        public int GetConfigCount()
        {
            return(this.configs.Count);
        }

        public void GetConfig(int idx) { }

        public void MoveConfig(ConfigurationCtrl config, int idx) { }

        /// <summary>
        /// Takes the localized "NewName" string and makes it unique against the existing
        /// controllers.
        /// </summary>
        public string GetNewConfigName()
        {
            return(Ctrl.GetNewName(res.GetString("NewName"), this.configs));
        }
        #endregion

        #region private methods

        /// <summary>
        /// Create a configuration with it's default values for the given loggertype.
        /// </summary>
        /// <param name="loggerType">Type of the logger.</param>
        /// <returns></returns>
        internal static DE.Velmerix.UniConf.Base.Model.RecordingConfiguration GetPreSetConfiguration(eLoggerType loggerType)
        {
            // The first switch adds CAN and Ethernet interfaces, and the second appends digital
            // outputs; a logger type missing from both switches yields an empty configuration.
            var conf = new DE.Velmerix.UniConf.Base.Model.RecordingConfiguration();
            switch (loggerType)
            {
                case eLoggerType.Art1130101:
                case eLoggerType.Art1130201:
                case eLoggerType.Art1130301:
                case eLoggerType.Art1130401:
                case eLoggerType.Art1130402:
                case eLoggerType.Art1130501:
                case eLoggerType.Art1130502:
                case eLoggerType.Art1130601:
                case eLoggerType.Art1130602:
                case eLoggerType.Art1130701:
                case eLoggerType.Art1130801:
                case eLoggerType.Art1130802:
                case eLoggerType.Art1130901:
                case eLoggerType.Art1130911:
                case eLoggerType.Art1131401:
				case eLoggerType.Art1131601:
				case eLoggerType.Art1131901:
                case eLoggerType.Art1271005:
                case eLoggerType.Art1271006:
                case eLoggerType.Art1271205:
                case eLoggerType.Art1271206:
                case eLoggerType.Art1271305:
                case eLoggerType.Art1271306:
				case eLoggerType.Art1250601:
				case eLoggerType.Art1250602:
				case eLoggerType.Art1260601:
				case eLoggerType.Art1261401:
                case eLoggerType.Art1330101:
                    // Four high-speed channels, named CAN1 to CAN4 with interface numbers 1 to 4.
                    conf.AddInterface(GetNewCan(1u, CanTypeEnumeration.HighSpeed));
                    conf.AddInterface(GetNewCan(2u, CanTypeEnumeration.HighSpeed));
                    conf.AddInterface(GetNewCan(3u, CanTypeEnumeration.HighSpeed));
                    conf.AddInterface(GetNewCan(4u, CanTypeEnumeration.HighSpeed));
                    break;
                case eLoggerType.Art1131701:
                    conf.AddInterface(GetNewCan(1u, CanTypeEnumeration.HighSpeed));
                    conf.AddInterface(GetNewCan(2u, CanTypeEnumeration.HighSpeed));
                    conf.AddInterface(GetNewCan(3u, CanTypeEnumeration.HighSpeed));
                    // As above, except that channel 4 is low-speed.
                    conf.AddInterface(GetNewCan(4u, CanTypeEnumeration.LowSpeed));
                    break;
                case eLoggerType.Art1131801:
                    conf.AddInterface(GetNewCan(1u, CanTypeEnumeration.HighSpeed));
                    conf.AddInterface(GetNewCan(2u, CanTypeEnumeration.HighSpeed));
                    conf.AddInterface(GetNewCan(3u, CanTypeEnumeration.LowSpeed));
                    conf.AddInterface(GetNewCan(4u, CanTypeEnumeration.LowSpeed));
                    break;
                case eLoggerType.Art1210101:
				case eLoggerType.Art1210201:
                case eLoggerType.Art1210301:
                case eLoggerType.Art1210701:
				case eLoggerType.Art1210901:
				case eLoggerType.Art1351501:
                    conf.AddInterface(GetNewCan(1u, CanTypeEnumeration.HighSpeed));
                    conf.AddInterface(GetNewCan(2u, CanTypeEnumeration.HighSpeed));
                    break;
                case eLoggerType.Art1210401:
                case eLoggerType.Art1211101:
                    conf.AddInterface(GetNewCan(1u, CanTypeEnumeration.HighSpeed));
                    conf.AddInterface(GetNewCan(2u, CanTypeEnumeration.HighSpeed));
                    conf.AddInterface(GetNewCan(3u, CanTypeEnumeration.LowSpeed));
                    break;
                case eLoggerType.Art1211201:
                    conf.AddInterface(GetNewCan(1u, CanTypeEnumeration.HighSpeed));
                    conf.AddInterface(GetNewCan(2u, CanTypeEnumeration.HighSpeed));
                    conf.AddInterface(GetNewCan(3u, CanTypeEnumeration.HighSpeed));
                    break;
                case eLoggerType.Art1210800:
                    // Only channels 1 and 3 are created, so this configuration has CAN1 and CAN3
                    // but no CAN2.
                    conf.AddInterface(GetNewCan(1u, CanTypeEnumeration.HighSpeed));
                    conf.AddInterface(GetNewCan(3u, CanTypeEnumeration.LowSpeed));
                    break;
                case eLoggerType.Art1271001:
                case eLoggerType.Art1271002:
                case eLoggerType.Art1271201:
                case eLoggerType.Art1271202:
                case eLoggerType.Art1271301:
                case eLoggerType.Art1271302:
                    // Twelve high-speed channels, CAN1 to CAN12.
                    for (uint i=1; i<=12; ++i)
                    { conf.AddInterface(GetNewCan(i, CanTypeEnumeration.HighSpeed)); }
                    break;
                case eLoggerType.Art1270404:
                case eLoggerType.Art1271003:
                case eLoggerType.Art1271004:
                case eLoggerType.Art1271104:
                case eLoggerType.Art1271203:
                case eLoggerType.Art1271204:
                case eLoggerType.Art1271303:
                case eLoggerType.Art1271304:
                    for (uint i = 1; i <= 8; ++i)
                    { conf.AddInterface(GetNewCan(i, CanTypeEnumeration.HighSpeed)); }
                    break;
                case eLoggerType.Art1273004:
                case eLoggerType.Art1273204:
                case eLoggerType.Art1273300:
                    for (uint i = 1; i <= 8; ++i)
                    { conf.AddInterface(GetNewCan(i, CanTypeEnumeration.HighSpeed)); }
                    // After CAN1 to CAN9, five Ethernet entries share interface number 1 with
                    // virtual numbers 0 to 4, named ETH1, ETH1_V1, ETH1_V2, ETH1_V3 and ETH1_V4.
                    conf.AddInterface(GetNewCan(9, CanTypeEnumeration.HighSpeed));
                    conf.AddInterface(GetNewEthernet(1, 0u));
                    conf.AddInterface(GetNewEthernet(1, 1u));
                    conf.AddInterface(GetNewEthernet(1, 2u));
                    conf.AddInterface(GetNewEthernet(1, 3u));
                    conf.AddInterface(GetNewEthernet(1, 4u));
                    break;
            }
            // Independent of the first switch, so a type may get interfaces and outputs from both.
            // For example, Art1130901 gets CAN1 to CAN4 and then DigOut1 and DigOut2.
            switch (loggerType)
            {
                case eLoggerType.Art1130401:
                case eLoggerType.Art1130402:
                case eLoggerType.Art1130501:
                case eLoggerType.Art1130502:
                case eLoggerType.Art1130601:
                case eLoggerType.Art1130602:
                case eLoggerType.Art1130801:
                case eLoggerType.Art1130802:
                case eLoggerType.Art1131401:
                case eLoggerType.Art1131601:
                case eLoggerType.Art1131701:
                case eLoggerType.Art1131801:
                case eLoggerType.Art1250601:
                case eLoggerType.Art1250602:
                case eLoggerType.Art1260601:
                case eLoggerType.Art1261401:
                    CreateDigitalOutputs(conf, 1);
                    break;
                case eLoggerType.Art1130901:
                case eLoggerType.Art1130911:
				case eLoggerType.Art1131901:
                case eLoggerType.Art1330101:
                    CreateDigitalOutputs(conf, 2);
                    break;
                case eLoggerType.Art1270404:
                case eLoggerType.Art1271001:
                case eLoggerType.Art1271002:
                case eLoggerType.Art1271003:
                case eLoggerType.Art1271004:
                case eLoggerType.Art1271005:
                case eLoggerType.Art1271006:
                case eLoggerType.Art1271104:
                case eLoggerType.Art1271201:
                case eLoggerType.Art1271202:
                case eLoggerType.Art1271203:
                case eLoggerType.Art1271204:
                case eLoggerType.Art1271205:
                case eLoggerType.Art1271206:
                case eLoggerType.Art1271301:
                case eLoggerType.Art1271302:
                case eLoggerType.Art1271303:
                case eLoggerType.Art1271304:
                case eLoggerType.Art1271305:
                case eLoggerType.Art1271306:
                case eLoggerType.Art1273004:
                case eLoggerType.Art1273204:
                case eLoggerType.Art1273300:
                    CreateDigitalOutputs(conf, 4);
                    break;
            }

            return conf;
        }

        /// <summary>
        /// Resets the index map first, even if removal then fails. The child is removed from the
        /// list, unsubscribed, disposed and the change recorded only when the project summary
        /// reports a successful removal; otherwise, or on an exception, false is returned.
        /// </summary>
        internal bool DeleteConfig(ConfigurationCtrl configurationCtrl)
        {
            if (this.cfgIdxList != null)
            { this.cfgIdxList.Clear(); }
            this.cfgIdxList = null;
            try
            {
                // The as cast yields null if the model is not a RecordingConfiguration, and that
                // null is passed on to RemoveConfiguation.
                RecordingConfiguration cfg = configurationCtrl.Model as RecordingConfiguration;
                if (this.projectSummary.RemoveConfiguation(cfg))
                {
                    this.configs.Remove(configurationCtrl);
                    // Unsubscribes before Dispose so the disposed child can no longer reach
                    // HandleChildrensEvents.
                    configurationCtrl.ConfigChanged -= this.HandleChildrensEvents;
                    configurationCtrl.Dispose();
                    this.OnConfigsChanged(EventKind.ChildrenChange);
                    return(true);
                }
            }
            catch (Exception excp)
            {
                // The exception is logged and not rethrown, so the caller only sees false.
                Control.Log(CtrlLogLevel.Error, "Error: {0}", excp.Message);
            }
            return(false);
        }
        #endregion

        #region private helpers methods
        protected void OnConfigsChanged(EventKind e)
        {
            // Every change kind leads to the same result: the controller is marked modified.
            SetModified();
        }

        /// <summary>
        /// Creates the digital outputs - one for every given number
        /// </summary>
        /// <param name="conf">configuration to extend by this digital outputs</param>
        /// <param name="number">number of digital outputs to create</param>
        private static void CreateDigitalOutputs(RecordingConfiguration conf, int number)
        {
            // For number 2: i=0 creates DigOut1 with interface number 1, and i=1 creates DigOut2
            // with interface number 2.
            for (int i = 0; i < number; i++)
            {
                var o = CreateNewDigitalOut(i);
                // The digital interface is added before the logger output that refers to it.
                conf.AddInterface(o);
				LoggerOutput cfgOutput = CreateLoggerOutput(o);
				// The input is null when the AvoidTriggers setting is on; a trigger is registered
				// only when one exists.
				if(cfgOutput.Input != null)
				{
					conf.AddTrigger(cfgOutput.Input);
				}
				conf.AddOutput(cfgOutput);
            }
        }

        private static LoggerOutput CreateLoggerOutput(LoggerInterface output)
        {
			// The AvoidTriggers setting chooses between no trigger and an AlwaysOffTrigger; the
			// output takes the interface's name and starts inactive.
			return(new LoggerOutput(Program.Settings.Configs.AvoidTriggers ? null : new Base.Model.Trigger.AlwaysOffTrigger(), output){Name = output.Name, Active = false});
        }

        /// <summary>
        /// Creates the control structures for a new digital out.
        /// </summary>
        /// <param name="i">Index of the new digital out</param>
        private static LoggerInterface CreateNewDigitalOut(int i)
        {
            // Shifts the zero-based index to a one-based interface number and name, so both agree:
            // index 1 gives DigOut2 with number 2.
            return new LoggerInterface
            {
                Name = String.Format(DigitalOutTemplate, i+1),
                InterfaceNumber = (uint)(i + 1),
                HWInterface = new DigitalIO()
            };
        }

        private static LoggerInterface GetNewCan(uint number, CanTypeEnumeration ct)
        {
            var can = new Can();
            can.CanType = ct;
            // High-speed and low-speed channels get different default bit rates but the same
            // default sample point.
            if(ct == CanTypeEnumeration.HighSpeed)
            {
                can.BitRate = CANBUS.BitrateDefHS;
                can.SamplePoint = CANBUS.SamplePtDef;
            }
            else
            {
                can.BitRate = CANBUS.BitrateDefLS;
                can.SamplePoint = CANBUS.SamplePtDef;
            }
            // The channel name comes from the number, so 3 gives CAN3; the interface entry copies
            // this name.
            can.Name = string.Format("CAN{0}", number);
            return(new LoggerInterface
            {
                HWInterface = can,
                InterfaceNumber = number,
                Name = can.Name
            });
        }

        /// <summary>
        /// Ethernet entries share the physical number and differ by virtual number: (1, 0) gives
        /// ETH1, and (1, 2) gives ETH1_V2.
        /// </summary>
        private static LoggerInterface GetNewEthernet(uint number, uint vnumber)
        {
            var ethernet = new Ethernet();
            ethernet.Name = string.Format("ETH{0}", number);
            // Virtual number 0 leaves the plain ETH name, so the base port keeps no suffix.
            if (vnumber > 0)
            { ethernet.Name += string.Format("_V{0}", vnumber); }
            return(new LoggerInterface
            {
                HWInterface = ethernet,
                InterfaceNumber = number,
                VirtInterfaceNumber = vnumber,
                Name = ethernet.Name
            });
        }
        #endregion

        #region dispose methods
        /// <summary>
        /// When disposing is false it returns at once without touching the children. Otherwise each
        /// child is unsubscribed and disposed, and the list is cleared.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposing)
            { return; }
            if (this.configs != null)
            {
                foreach (ConfigurationCtrl c in this.configs)
                {
                    c.ConfigChanged -= this.HandleChildrensEvents;
					c.Dispose();
				}
                this.configs.Clear();
            }
            // The index map is emptied here but not set to null.
            if (this.cfgIdxList != null)
            { this.cfgIdxList.Clear(); }
        }
        #endregion
    }
    #endregion
}
