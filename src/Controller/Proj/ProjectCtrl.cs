/*
 * Wraps one Project model for the GUI. It builds a DataLoggerCtrl for each data logger in the
 * model, keyed by serial number, plus controllers for the project's conversions and transport
 * configurations. When loggers are created, re-keyed or deleted, it keeps the model and the
 * dictionary in step. Serial numbers are normalised by CheckLoggerSerNr to the form number-type
 * before they are stored or used as keys. Property setters write through to the model and call
 * OnProjectChanged, which marks the project modified, drops the cached logger type subset and
 * raises ProjectChanged. Further members resolve upload paths for a logger, test whether a
 * transport config, conversion or configuration is still referenced, and start, stop or finalize
 * conversion through a ServiceAccessor built from the default conversion.
 */
namespace DE.Velmerix.UniConf.Gui.Controller.Proj
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using DE.Velmerix.UniConf.Base.Model;
    using DE.Velmerix.UniConf.Base.Storage;
    using DE.Velmerix.UniConf.Base.Storage.Implementation;
    using DE.Velmerix.UniConf.Base.Storage.Implementation.DataConversion;
    using DE.Velmerix.UniConf.Base.Model.DataLogger;
    using DE.Velmerix.UniConf.Base.Model.Configuration;
    using System.Collections;
    using DE.Velmerix.UniConf.Gui.Controller.Conv;
    using DE.Velmerix.UniConf.Gui.Controller.Transport;
    using DE.Velmerix.UniConf.Gui.Controller.Conf;
    using System.Resources;
    using System.Globalization;
    using DE.Velmerix.UniConf.Base.Basics;
    using DE.Velmerix.UniConf.GuiBase.Utils;

    /// <summary>
    /// Controller for a single project inside ProjectsCtrl. It owns the logger, conversion and
    /// transport controllers and sorts against other projects by name.
    /// </summary>
    [Serializable]
    public class ProjectCtrl : Ctrl, IComparable
    {
        /// <summary>
        /// Referenz auf Projekt-Modelldaten
        /// </summary>
        readonly private Project project;
        /// <summary>
        /// Message texts are looked up in the resources of ProjectsCtrl, not of this class, so keys
        /// such as ErrLogDup and FupNotInProject must exist there. Being static, one manager serves
        /// every instance.
        /// </summary>
        static ResourceManager res = new ResourceManager(typeof(ProjectsCtrl));

        /// <summary>
        /// Referenz auf den Controller welcher die Konversionseinstellungen des Projekts handelt
        /// </summary>
        private ConversionsCtrl convs;

        /// <summary>
        /// Dictionary der lokalen Referenzen auf die Controller der Modelldaten der angeschlossenen Datenlogger. 
        /// </summary>
        /// <remarks>Der Listenschlüssel ist die Seriennummer des Datenloggers</remarks>
        private Dictionary<string, DataLoggerCtrl> loggers;

        /// <summary>
        /// Cache for CurrentConfig. Null means not yet resolved, so the getter searches again on
        /// each read until a matching controller is found.
        /// </summary>
        private ConfigurationCtrl currentConfig;

        /// <summary>
        /// Set by SetModified and cleared only by Saved. While it is true, further changes do not
        /// call the base SetModified again.
        /// </summary>
        private bool modified = false;

        private TransportConfigsCtrl tconfigs;

        /// <summary>
        /// Cache for LoggerTypeSubset. SetModified resets it to null so that the next read
        /// recomputes it from the current loggers.
        /// </summary>
        private eLoggerType? loggerTypeSubset = null;


        /// <summary>
        /// 
        /// Konstruktor der Klasse ProjectCtrl
        /// </summary>
        /// <param name="parent">Objekt des Projektlisten-Controllers in welchem das Projekt angelegt wird</param>
        /// <param name="project">die Projekt-Modelldaten</param>
        public ProjectCtrl(ProjectsCtrl parent, Project project)
            : base(parent)
        {
            // The same object serves as the base Model and as the typed project field, so both
            // views of the model are always identical.
            Model = this.project = project;

            loggers = new Dictionary<string, DataLoggerCtrl>();
            // One controller per logger model, keyed by its SerialNum. Dictionary.Add throws
            // ArgumentException if the model holds two loggers with the same serial, so the
            // constructor fails rather than dropping one.
            foreach (var aLogger in project.DataLogger)
            {
                var loggerCtrl = new DataLoggerCtrl(this, aLogger);
                loggers.Add(loggerCtrl.SerialNum, loggerCtrl);
            }

            convs = new ConversionsCtrl(this, project);
            tconfigs = new TransportConfigsCtrl(this, project);
        }

        #region events

        /// <summary>
        /// Event bei Änderung des Projektes
        /// </summary>
        public event EventHandler<ProjectEventArgs> ProjectChanged; 

        #endregion

        #region Properties

        /// <summary>
        /// 
        /// Gibt die Instanz des ConversionsCtrl Controllers zurück
        /// </summary>
        public ConversionsCtrl Convs { get { return this.convs; } }
        
        /// <summary>
        /// 
        /// Gibt die Instanz des DataLoggerCtrl Controllers zurück
        /// </summary>
        public IEnumerable<DataLoggerCtrl> Loggers
        {
            get 
            {
                // Lazy iterator over the live dictionary. Adding or removing a logger while a
                // caller is still enumerating makes the enumeration throw
                // InvalidOperationException. The order is the dictionary's, not sorted.
                foreach (KeyValuePair<string, DataLoggerCtrl> pair in loggers)
                {
                    yield return pair.Value;
                }
            }
        }

        public ReadOnlyDictionary<string, DataLoggerCtrl> LoggersDict
        {
            get
            {
                // Wraps the live dictionary without copying it, so later additions and removals
                // show through. Each read creates a new wrapper.
                return new ReadOnlyDictionary<string, DataLoggerCtrl>(this.loggers);
            }
        }
        
        /// <summary>
        /// 
        /// Gibt die Instanz des TransportConfigsCtrl Controllers zurück
        /// </summary>
        public TransportConfigsCtrl TConfigs { get { return this.tconfigs; } }

        public override string Name
        {
            get
            {
                return project.Name;
            }

            set
            {
                // CheckProjectName returns null when the name is acceptable, and only then is it
                // written to the model. OnProjectChanged runs in both cases.
                String err = ProjectsCtrl.CheckProjectName(value, this.Parent as ProjectsCtrl,this );
                if (err == null)
                    project.Name = value;
                OnProjectChanged();
            }
        }
        public string Description
        {
            get
            {
                return project.Description;
            }

            set
            {
                project.Description = value;
                OnProjectChanged();
            }
        }
        public string FileName
        {
            get
            {
                return project.FileName;
            }

            set
            {
                // Same null-means-valid rule as Name, but this setter calls neither
                // OnProjectChanged nor SetModified.
                String err = ProjectsCtrl.CheckProjectFilename(value, this.Parent as ProjectsCtrl, this);
                if (err == null)
                {
                    project.FileName = value;
                }
            }
        }

        public eProjectType ProjectType
        {
            get
            {
                // Derived from the conversions rather than stored: a project with no conversions
                // counts as Local, one with at least one conversion as FleetNetwork.
                if (Convs.Convs.Count() == 0)
                    return eProjectType.Local;
                else
                    return eProjectType.FleetNetwork;
            }
        }

        /// <summary>
        /// 
        /// Get und Set des Attributes CurrentConfig 
        /// </summary>
        public ConfigurationCtrl CurrentConfig
        {
            get
            {
                // Resolved on first read by finding the controller whose Model is the very object
                // referenced by project.Configuration, compared by reference. If none matches,
                // null is returned and the search repeats on the next read.
                if (currentConfig == null)
                {
                    RecordingConfiguration m = project.Configuration;
                    if (m == null) return null;

                    foreach (var conf in Control.Configurations)
                    {
                        if (conf.Model == m)
                        {
                            currentConfig = conf;
                            break;
                        }
                    }
                }
                return currentConfig;
            }
            set
            {
                // Model and cache are updated together so the getter never returns a controller
                // that disagrees with project.Configuration. Assigning null clears both.
                project.Configuration = value != null ? (RecordingConfiguration)value.Model : null;
                currentConfig = value;
                OnProjectChanged();
            }
        }
        
        /// <summary>
        /// API-Level welches standartmäßig angelegten Messgeräten zugewiesen wird
        /// </summary>
        public int ApiLevel {
            get { return project.ApiLevel; }
            set {
                // Negative values are clamped, e.g. setting -3 stores 0. Any non-negative value is
                // taken as is.
                if (value < 0)  value = 0;
                project.ApiLevel = value; OnProjectChanged();
            }
        }

        /// <summary>
        /// API-Level für CAN3-Interfaces welches standartmäßig angelegten Messgeräten zugewiesen wird
        /// </summary>
        public int ApiLevel3 {
            get { return project.ApiLevel3; }
            set
            {
                // Same clamping as ApiLevel, e.g. -1 stores 0.
                if (value < 0) value = 0;
                project.ApiLevel3 = value;
                OnProjectChanged();
            }
        }
        #endregion

        /// <summary>
        /// 
        /// Prüft die Gültigkeit einer Seriennummer des Datenloggers.
        /// Die Seriennummer besteht aus der Nummer und optional der Datenloggerart (CAN2L oder UC3DL),
        /// getrennt durch einen Bindestrich. Fehlt die Datenloggerart oder ist sie ungültig, so wird
        /// sie aus dem Typ des Datenloggers abgeleitet.
        /// </summary>
        /// <param name="name">zu prüfende Seriennummer als gültige Seriennummer</param>
        /// <param name="prj">Das Projekt' in dem der Logger benutzt werden soll</param>
        /// <returns>Ergebnis der Prüfung: leer wenn okay oder FEhlermeldung</returns>
        public static string CheckLoggerSerNr(ref String name, ProjectCtrl prj, Object log)
        {
            // Checks run in this order: empty input, number parse, type suffix, format, then
            // duplicate lookup. On any format error the method returns before name is rewritten,
            // so the caller's string stays unchanged.
            if (name.IsNullOrEmpty())
            {
                return res.GetString("ErrLogEmpty");
            }

            // At most three parts are produced, so any input with two or more dashes yields three
            // fields and fails the format check below, e.g. "1-2-3".
            String[] fields = name.Split(new Char[] { '-' }, 3);
            int sn = -1;
            String lt = null;
            // log may be a logger model or a boxed eLoggerType. Either a UniCan3Logger instance or
            // a type that the family attribute marks as UniCan3 makes UC3DL the default suffix.
            bool forcedUC3 = (log is UniCan3Logger 
                || LoggerFamiliyAttribute.IsUniCan3(log as eLoggerType?));
            // Accepted numbers lie in 1..65530. Anything outside that range, or text that does not
            // parse, leaves sn at -1, so "0-CAN2L" and "abc" both end with ErrLogFormat.
            if (fields.Length >= 1 && int.TryParse(fields[0], out sn))
            {
                if (sn < 1 || sn > 65530)
                    sn = -1;

            }
            else
                sn = -1;


            // The suffix is upper-cased with the invariant culture and kept only if it is CAN2L or
            // UC3DL. So "42-can2l" becomes "42-CAN2L", while "42-XYZ" loses its suffix and falls
            // back to the default.
            if (fields.Length == 2)
            {
                lt = fields[1].ToUpper(CultureInfo.InvariantCulture);
                if (String.Compare(lt, "CAN2L", StringComparison.InvariantCulture) != 0 && 
                    String.Compare(lt, "UC3DL", StringComparison.InvariantCulture) != 0)
                {
                    lt = null;
                }
            }
            // Default suffix: "42" alone becomes "42-CAN2L", or "42-UC3DL" when the logger is
            // forced to UniCan3.
            if (fields.Length == 1 || lt == null)
                lt = forcedUC3 ? "UC3DL" : "CAN2L";

            if (fields.Length > 2 || sn == -1)
                return res.GetString("ErrLogFormat");

            // Canonical form, written back through ref. Leading zeros and a plus sign vanish
            // because the number is reformatted from the parsed integer, e.g. "0042-CAN2L" becomes
            // "42-CAN2L".
            name = string.Format("{0}-{1}", sn, lt);

            // The duplicate check uses the canonical name as dictionary key. An existing entry is
            // accepted only when its model equals log, which lets a logger re-validate its own
            // serial number. With prj null no duplicate check is done.
            if (prj != null)
            {
                DataLoggerCtrl otherLog = null;
                if (prj.loggers.TryGetValue(name, out otherLog))
                {
                    if (!otherLog.Model.Equals(log))
                        return res.GetString("ErrLogDup");
                }
            }
	        return null;
        }

        public List<DataLoggerCtrl> CreateLoggers(String startSN, int count, eLoggerType loggerType)
        {
            // Creates count loggers with consecutive serial numbers. startSN must be number-type
            // with a number in 100..65530, otherwise null is returned and nothing is created.
            // Example: "100-CAN2L" with count 3 yields 100-CAN2L, 101-CAN2L and 102-CAN2L.
            List<DataLoggerCtrl> retList = new List<DataLoggerCtrl>();

            string[] fields = startSN.Split(new char[]{'-'});
            if (fields.Length != 2)
                return null;
            int sn;
            if (!int.TryParse(fields[0], out sn) || sn < 100 || sn > 65530)
                return null;

            // Each candidate is validated on its own. A rejected one is logged and skipped while
            // the loop continues, so the returned list can be shorter than count. Starting at
            // 65529 with count 3 creates 65529 and 65530 and logs an error for 65531. A count of
            // zero or less returns an empty list.
            for (int i = 0; i < count; i++)
            {
                string nsn = string.Format("{0}-{1}", sn + i, fields[1]);
                string nerr = null;
                if ((nerr = ProjectCtrl.CheckLoggerSerNr(ref nsn, this, loggerType)) == null)
                {

                    // The preset model comes with a placeholder serial and VIN, which are replaced
                    // here by the canonical serial and a VIN derived from it. The model is added
                    // to the project before its controller is keyed into the dictionary.
                    IDataLogger newLogger = GetPreSetDataLogger(loggerType);
                    newLogger.SerNo = nsn;
                    newLogger.Vin = "VIN_" + newLogger.SerNo;
                    project.AddDataLogger(newLogger);
                    DataLoggerCtrl newLoggerCtrl = new DataLoggerCtrl(this, newLogger);
                    retList.Add(newLoggerCtrl);
                    loggers.Add(newLoggerCtrl.SerialNum, newLoggerCtrl);
                }
                else
                    this.Control.Log(CtrlLogLevel.Error, "{0} ({1})", nerr, nsn);

            }

            // Called even when no logger was created.
            SetModified();
            return retList;
        }

        public DataLoggerCtrl CreateLogger(String sn, eLoggerType loggerType)
        {

            // CheckLoggerSerNr below rewrites sn in the canonical form that is stored and used as
            // the key.
            string[] fields = sn.Split(new char[] { '-' });
            if (fields.Length != 2)
                return null;
            int nsn;
            // Same 100..65530 range as CreateLoggers, stricter than the lower bound of 1 in
            // CheckLoggerSerNr.
            if (!int.TryParse(fields[0], out nsn) || nsn < 100 || nsn > 65530)
                return null;

            DataLoggerCtrl newLoggerCtrl = null;
            string nerr = null;
            if ((nerr = ProjectCtrl.CheckLoggerSerNr(ref sn, this, loggerType)) == null)
            {
                // If the preset, the project insert or the dictionary insert fails, the error is
                // logged, a model that was already added is removed again and null is returned.
                IDataLogger newLogger = null;
                try
                {
                  newLogger = GetPreSetDataLogger(loggerType);
                  newLogger.SerNo  = sn;
                  newLogger.Vin = "VIN_" + newLogger.SerNo;
                  project.AddDataLogger(newLogger);
                  newLoggerCtrl = new DataLoggerCtrl(this, newLogger);
                  // SetModified runs only after both inserts succeeded, so a failed creation
                  // leaves the modified state as it was.
                  loggers.Add(newLoggerCtrl.SerialNum, newLoggerCtrl);
                  SetModified();
                }
                catch (Exception e)
                {
                    if (newLogger != null)
                        project.RemoveDataLogger(newLogger);
                    this.Control.Log(CtrlLogLevel.Error, "{0} ({1})", e.Message, sn);
                    newLoggerCtrl = null;
                }
            }
            else
                this.Control.Log(CtrlLogLevel.Error, "{0} ({1})", nerr, sn);

            return newLoggerCtrl;

        }


        /// <summary>
        /// Moves an entry from oldKey to newKey without touching the model, and returns false if
        /// oldKey was not present. If adding under newKey throws, for example because newKey is
        /// already used, the entry is put back under oldKey.
        /// </summary>
        public bool ReKeyLogger(DataLoggerCtrl logger, String oldKey, String newKey)
        {
            bool okay = false;
            try
            {
                if (loggers.Remove(oldKey))
                {
                    loggers.Add(newKey, logger);
                    okay = true;
                }
            }
            catch
            {
                // undo (try to) of key
                loggers.Add(oldKey, logger);
                okay = false;
            }
            return okay;
        }

        /// <summary>
        /// 
        /// Löscht den angegebenen Datenlogger (bzw. seinen Controller) aus der Konfiguration
        /// </summary>
        /// <param name="logger">Controller des zu löschenden Datenloggers</param>
        /// <returns>Gibt true wenn der Datenlogger gelöscht wurde</returns>
        public bool DeleteLogger(DataLoggerCtrl logger)
        {
            bool okay = false;
            try
            {
                // The model is removed from the project first, then the dictionary entry under the
                // controller's current SerialNum, then the controller is disposed. An exception at
                // any step is logged and leaves okay false.
                project.RemoveDataLogger((IDataLogger)logger.Model);
                loggers.Remove(logger.SerialNum);
                logger.Dispose();
                okay = true;
            }
            catch (Exception e)
            {
                this.Control.Log(CtrlLogLevel.Error, "Fehler beim Löschen eines Datenloggers aus der Konfiguration: {0}", e.Message);
            }
            // Runs on success and failure alike.
            SetModified();

            return okay;
        }

        public bool SetLoggersToDefaultMCfg()
        {
            // Clears each logger's own CurrentConfig. The method always returns true, and the
            // project change is signalled even when there are no loggers.
            if (loggers != null && loggers.Count > 0)
            {
                foreach (KeyValuePair<string, DataLoggerCtrl> pair in loggers)
                {
                    pair.Value.CurrentConfig = null;
                }
            }
            OnProjectChanged();
            return true;
        }

        /// <summary>
        /// Nimmt dem Projekt den Modified-Status.
        /// D.h. das Projekt gilt nun als gespeichert da es keine Änderungen seit dem Laden bzw.
        /// letzten Speichern mehr gibt.
        /// </summary>
        public void Saved()
        {
            // After this, the next SetModified call notifies the base controller again.
            modified = false;
        }

        public eLoggerType LoggerTypeSubset
        {
            get
            {
                // Computed on demand and cached. The bitwise complement of the IgnoreArt setting
                // is OR-ed with the LoggerType of every logger in the project, so types present in
                // the project are included even if the setting leaves them out. The cache is
                // cleared by SetModified.
                if (loggerTypeSubset == null)
                {
                    eLoggerType out_type = (eLoggerType) ~Program.Settings.Selection.IgnoreArt;
                    foreach (var log in this.Loggers)
                    {
                        out_type |= log.LoggerType;
                    }
                    loggerTypeSubset = out_type;
                }
                return loggerTypeSubset.Value;
            }
        }

        public bool ExportDnvConfig(String filename)
        {
            bool okay = false;
            try
            {
                // The converter returned for version 1.0 must be a ConverterConfig. Anything else
                // raises FormatException, which the catch below turns into false.
                var conv = ConfigurationFactory.Get(new VelmerixVersion(){ VersionString = "1.0" }) as ConverterConfig;
                if (conv == null)
                    throw new FormatException();
                // All logger models are added, then written. filename must form an absolute Uri,
                // otherwise the Uri constructor throws and the method returns false. Every
                // exception yields false and no error text is logged.
                foreach (var ctrl in loggers.Values)
                {
                    conv.Add((IDataLogger)ctrl.Model);
                }
                okay = conv.Write(new Uri(filename, UriKind.Absolute));
            }
            catch
            {
                okay = false;
            }
            return okay;
        }

        public bool IsUsedTransportConfig(TransportConfigCtrl tconfig)
        {
            // Reference comparison of controllers; returns true as soon as one logger uses
            // tconfig.
            foreach (var log in this.Loggers)
            {
                if (log.CurrentTConfig == tconfig)
                    return true;
            }
            return false;
        }

        public bool IsUsedConversion(ConversionCtrl conversion)
        {
            // Reference comparison of controllers; returns true as soon as one logger uses
            // conversion.
            foreach (var log in this.Loggers)
            {
                if (log.CurrentConversion == conversion)
                    return true;
            }
            return false;
        }

        public bool IsUsedConfiguration(ConfigurationCtrl config)
        {
            // The project's own configuration counts as a use too. Reading CurrentConfig may
            // trigger its lazy lookup.
            if (CurrentConfig == config)
                return true;
            foreach (var log in this.Loggers)
            {
                if (log.CurrentConfig == config)
                    return true;
            }
            return false;
        }

        #region IComparable implementation
        /// <summary>
        /// 
        /// Vergleichsmethode für die IComparable-Schnittstelle
        /// Dient zum Sortieren der Listenelemente
        /// </summary>
        /// <param name="obj">Vergleichsobjekt</param>
        /// <returns>pos., neg. oder 0 wenn obj größer, kleiner oder gleich ist.</returns>
        public int CompareTo(object obj)
        {
            // Sorts by Name with String.Compare, which is culture-sensitive. Any object that is
            // not a ProjectCtrl, including null, compares as equal.
            ProjectCtrl pc = obj as ProjectCtrl;

            if (pc != null) return String.Compare(this.Name, pc.Name);

            return 0;
        }


        #endregion

        #region implements ICtrlErrorCheck interface 


        /// <summary>
        /// 
        /// Prüfung auf fehlerhafte Konfiguration des Projektes
        /// </summary>
        /// <param name="incidents">Sammlung, in die alle aufgetretenen Fehler eingetragen werden</param>
        public override void CheckErrors(INotificationCollection incidents)
        {
            // Transport configs, then conversions, then each logger add their findings to the same
            // collection, so entries appear in that order.
            tconfigs.CheckErrors(incidents);
            convs.CheckErrors(incidents);
            foreach (var logger in this.loggers.Values)
            {
                logger.CheckErrors(incidents);
            }
        }

        #endregion

        /// <summary>
        /// 
        /// Startet die Konversion im DNA-Networker
        /// </summary>
        /// <returns>true wenn Konversion gestartet werden konnte</returns>
        public bool StartDefDnv()
        {
            return this.StartStopDnv(true);
        }


        /// <summary>
        /// 
        /// Stoppt die Konversion im DNA-Networker
        /// </summary>
        /// <returns>true wenn Konversion gestoppt werden konnte</returns>
        public bool StopDefDnv()
        {
            return this.StartStopDnv(false);
        }

        public bool FinalizeStopDnv()
        {
            // Stopping happens only after finalization succeeded, because && skips
            // StartStopDnv(false) when FinalizeDnv returns false.
            return this.FinalizeDnv() && this.StartStopDnv(false);
        }

        public bool ReadCardAndUpload()
        {
            return true;
        }

        public string FindUploadPath(String serNr, bool allowRemote, out Uri uploadPath)
        {
            uploadPath = null;
            if (String.IsNullOrEmpty(serNr))
            {
                return res.GetString("FupNoValidID");
            }
            DataLoggerCtrl logger = null;
            // Linear search comparing case-insensitively with the invariant culture, so "42-can2l"
            // finds the logger keyed "42-CAN2L". GetLogger, by contrast, needs the exact key.
            foreach (var pair in loggers)
            {
                if (0 == String.Compare(serNr, pair.Value.SerialNum, true, CultureInfo.InvariantCulture))
                {
                    logger = pair.Value;
                    break;
                }
            }
            if (logger == null)
            {
                return String.Format(res.GetString("FupNotInProject"), serNr);
            }

            // The found controller is passed to the overload that resolves the actual path.
            return FindUploadPath(logger, allowRemote, out uploadPath);
        }

        public string FindLogger(String serNr, out DataLoggerCtrl logger)
        {
            logger = null;
            if (String.IsNullOrEmpty(serNr))
            {
                return res.GetString("FupNoValidID");
            }
            // Same case-insensitive lookup as FindUploadPath. Returns null with logger set on
            // success, or an error text with logger null.
            foreach (var pair in loggers)
            {
                if (0 == String.Compare(serNr, pair.Value.SerialNum, true, CultureInfo.InvariantCulture))
                {
                    logger = pair.Value;
                    break;
                }
            }
            if (logger == null)
            {
                return String.Format(res.GetString("FupNotInProject"), serNr);
            }

            return null;
        }

        public string FindUploadPath(DataLoggerCtrl logger, bool allowRemote, out Uri uploadPath)
        {
            uploadPath = null;
            // Resolution order: first the effective conversion's upload storage. Then, only with
            // allowRemote, the conversion source when no network transport is used. Otherwise the
            // transport config's TargetCred. A null return means uploadPath is set; a text means
            // it stayed null.
            if (logger == null)
            {
                return res.GetString("FupNoValidID");
            }

            var conversion = logger.EffectiveConversion;
            if (conversion == null)
            {
                return res.GetString("FupNoConversion");
            }

            // For a storage server the credentials are percent-escaped and embedded in the
            // location Uri, e.g. an @ in the user name becomes %40 so the Uri still parses. Other
            // storage types give their Location unchanged.
            if (conversion.UploadPath?.DataStorage != null) {  
                var storageServer = conversion.UploadPath.DataStorage as IStorageServer;

                if (storageServer != null)
                { 
                    UriBuilder builder = new UriBuilder(storageServer.Location);
                    builder.UserName = Uri.EscapeDataString(storageServer.UserName);
                    builder.Password = Uri.EscapeDataString(storageServer.Password);
                    uploadPath = builder.Uri;
                }
                else
                    uploadPath = conversion.UploadPath.DataStorage.Location;
                return null;
            }

            // Without an explicit upload storage, callers that disallow remote paths stop here
            // with an error text.
            if (!allowRemote)
            {
                return res.GetString("FupNoUploadPath");
            }

            var tconfig = logger.EffectiveTConfig;
            // A missing transport config is treated like one that uses no network: the
            // conversion's source storage is used when present.
            if (tconfig == null || !tconfig.UseAnyNetwork) {
                var source = conversion.Source;
                if (source?.DataStorage != null) {
                    uploadPath = source.DataStorage.Location;
                    return null;
                }
                return res.GetString("FupNoRemoteTransp");
            }

            uploadPath = tconfig.TargetCred;
            return null;
        }

        internal DataLoggerCtrl GetLogger(String serNr)
        {
            DataLoggerCtrl lctrl = null;
            // Exact, case-sensitive key lookup with the canonical serial; returns null when the
            // key is absent.
            if (this.loggers.ContainsKey(serNr))
                lctrl = this.loggers[serNr];
            return lctrl;
        }

        internal bool IsCompatible(eLoggerType elt)
        {
            // An empty project accepts any type.
            if (Loggers.Count() == 0)
                return true;

            bool okay = false;
            try
            {
                // Compares the LoggerFamiliyAttribute on the enum field of the first enumerated
                // logger's type with that on elt. The types are compatible only when both fields
                // carry the attribute and their first attributes are equal. A value that is not a
                // single named member has no field, so GetField returns null and the resulting
                // exception yields false.
                var type = Loggers.First().LoggerType;
                object[] typeFams = type.GetType().
                    GetField(type.ToString()).
                    GetCustomAttributes(typeof(LoggerFamiliyAttribute), false);
                object[] objFams = elt.GetType().
                    GetField(elt.ToString()).
                    GetCustomAttributes(typeof(LoggerFamiliyAttribute), false);
                if (typeFams.Length == 0 || objFams.Length == 0)
                    return false;

                okay = typeFams[0].Equals(objFams[0]);
            }
            catch
            {
                okay = false;
            }
            return okay;
        }


        /// <summary>
        /// 
        /// Liefert eine Instanz von Datenlogger abhängig von der Typenangabe Datenloggerart.
        /// </summary>
        /// <param name="loggerType">Datenloggerart als Aufzählung eLoggerType welche der angeschlossene Datenlogger unterstützt</param>
        /// <returns>Datenlogger Modell passend zur gewünschten Datenloggerart</returns>
        static internal IDataLogger GetPreSetDataLogger(eLoggerType loggerType)
        {
            IDataLogger log;

            // Each listed article type maps to its own model class. Any value not listed falls
            // back to UC2P1130601.
            switch (loggerType)
            {
                case eLoggerType.Art1130101:
                    log = new UC2P1130101();
                    break;
                case eLoggerType.Art1130201:
                    log = new UC2P1130201();
                    break;
                case eLoggerType.Art1130301:
                    log = new UC2P1130301();
                    break;
                case eLoggerType.Art1130401:
                    log = new UC2P1130401();
                    break;
                case eLoggerType.Art1130402:
                    log = new UC2P1130402();
                    break;
                case eLoggerType.Art1130501:
                    log = new UC2P1130501();
                    break;
                case eLoggerType.Art1130502:
                    log = new UC2P1130502();
                    break;
                case eLoggerType.Art1130601:
                    log = new UC2P1130601();
                    break;
                case eLoggerType.Art1130602:
                    log = new UC2P1130602();
                    break;
                case eLoggerType.Art1130701:
                    log = new UC2P1130701();
                    break;
                case eLoggerType.Art1130801:
                    log = new UC2P1130801();
                    break;
                case eLoggerType.Art1130802:
                    log = new UC2P1130802();
                    break;
                case eLoggerType.Art1130901:
                    log = new UC2P1130901();
                    break;
                case eLoggerType.Art1130911:
                    log = new UC2P1130911();
                    break;
                case eLoggerType.Art1131401:
                    log = new UC2P1131401();
                    break;
                case eLoggerType.Art1131601:
                    log = new UC2P1131601();
                    break;
                case eLoggerType.Art1131701:
                    log = new UC2P1131701();
                    break;
                case eLoggerType.Art1131801:
                    log = new UC2P1131801();
                    break;
                case eLoggerType.Art1131901:
                    log = new UC2P1131901();
                    break;

                case eLoggerType.Art1270404:
                    log = new UC3L1270404();
                    break;
                case eLoggerType.Art1271001:
                    log = new UC3L1271001();
                    break;
                case eLoggerType.Art1271002:
                    log = new UC3L1271002();
                    break;
                case eLoggerType.Art1271003:
                    log = new UC3L1271003();
                    break;
                case eLoggerType.Art1271004:
                    log = new UC3L1271004();
                    break;
                case eLoggerType.Art1271005:
                    log = new UC3L1271005();
                    break;

                case eLoggerType.Art1271006:
                    log = new UC3L1271006();
                    break;

                case eLoggerType.Art1271104:
                    log = new UC3L1271104();
                    break;
                case eLoggerType.Art1271201:
                    log = new UC3L1271201();
                    break;
                case eLoggerType.Art1271202:
                    log = new UC3L1271202();
                    break;
                case eLoggerType.Art1271203:
                    log = new UC3L1271203();
                    break;
                case eLoggerType.Art1271204:
                    log = new UC3L1271204();
                    break;
                case eLoggerType.Art1271205:
                    log = new UC3L1271205();
                    break;
                case eLoggerType.Art1271206:
                    log = new UC3L1271206();
                    break;
                case eLoggerType.Art1271301:
                    log = new UC3L1271301();
                    break;
                case eLoggerType.Art1271302:
                    log = new UC3L1271302();
                    break;
                case eLoggerType.Art1271303:
                    log = new UC3L1271303();
                    break;
                case eLoggerType.Art1271304:
                    log = new UC3L1271304();
                    break;
                case eLoggerType.Art1271305:
                    log = new UC3L1271305();
                    break;
                case eLoggerType.Art1271306:
                    log = new UC3L1271306();
                    break;
                case eLoggerType.Art1273004:
                    log = new UC3L1273004();
                    break;
                case eLoggerType.Art1273204:
                    log = new UC3L1273204();
                    break;
                case eLoggerType.Art1273300:
                    log = new UC3L1273300();
                    break;
                case eLoggerType.Art1210101:
                    log = new UC2S1210101();
                    break;
                case eLoggerType.Art1210201:
                    log = new UC2S1210201();
                    break;
                case eLoggerType.Art1210301:
                    log = new UC2S1210301();
                    break;
                case eLoggerType.Art1210401:
                    log = new UC2S1210401();
                    break;
                case eLoggerType.Art1210701:
                    log = new UC2S1210701();
                    break;
                case eLoggerType.Art1210800:
                    log = new UC2S1210800();
                    break;
                case eLoggerType.Art1210901:
                    log = new UC2S1210901();
                    break;
                case eLoggerType.Art1211101:
                    log = new UC2S1211101();
                    break;
                case eLoggerType.Art1211201:
                    log = new UC2S1211201();
                    break;
                case eLoggerType.Art1250601:
                    log = new UC2P1250601();
                    break;
                case eLoggerType.Art1250602:
                    log = new UC2P1250602();
                    break;
                case eLoggerType.Art1260601:
                    log = new UC2P1260601();
                    break;
                case eLoggerType.Art1261401:
                    log = new UC2P1261401();
                    break;
                case eLoggerType.Art1330101:
                    log = new ART1330101();
                    break;
                case eLoggerType.Art1351501:
                    log = new UC2S1351501();
                    break;
                default:
                    log = new UC2P1130601();
                    break;
            }
            
            // Placeholder serial and VIN are chosen by family, so the preset already carries a
            // serial in number-type form. CreateLogger and CreateLoggers overwrite both.
            log.SerNo = log is UniCan3Logger ? "100-UC3DL": "100-CAN2L";
            log.Vin = "VIN";

            // Basic instrumentation and licences are derived from the concrete model, so they
            // depend on the type chosen above.
            DataLoggerCapabilities cfac = new DataLoggerCapabilities(log);
            log.Instrumentation = cfac.GetBasicInstrumentation();
            log.Licenses = cfac.GetBasicLicensing();

            return log;
        }

        protected void OnProjectChanged()
        {
            // The project is marked modified before listeners are notified, so handlers already
            // see the modified state and a cleared type cache.
            SetModified();
            if (ProjectChanged != null)
                ProjectChanged.Invoke(this, new ProjectEventArgs(this));
        }

        protected override void SetModified()
        {
            // The base is notified only on the transition from unmodified to modified. The type
            // cache is cleared on every call, since the loggers may have changed.
            if (!modified)
            {
                modified = true;
                base.SetModified();
            }
            loggerTypeSubset = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Event handlers are dropped first, then each logger controller is disposed and
                // the dictionary emptied, then the transport and conversion controllers are
                // disposed.
                this.ProjectChanged = null;
                foreach (KeyValuePair<string, DataLoggerCtrl> pair in loggers)
                {
                    pair.Value.Dispose();
                }
                this.loggers.Clear();
                if (tconfigs != null) tconfigs.Dispose();
                if (convs != null) convs.Dispose();

            }
        }


        /// <summary>
        /// Both start and stop need a default conversion with a Dnv endpoint. Without one the
        /// method returns false without connecting.
        /// </summary>
        private bool StartStopDnv(bool start)
        {
            bool dnvOkay = true;
            try
            {
                if (this.Convs.DefaultConv == null || this.Convs.DefaultConv.Dnv == null)
                    return false;
                // The service Uri is built from the DnvUser setting and the endpoint's host and
                // port. The accessor is disposed after the single call, and any exception,
                // including a malformed Uri, results in false.
                using (var acc = new ServiceAccessor(new Uri(string.Format(
                    "velmerix.dnv://{0}@{1}:{2}/",
                    Program.Settings.Selection.DnvUser,
                        this.Convs.DefaultConv.Dnv.Host,
                        this.Convs.DefaultConv.Dnv.Port), UriKind.Absolute)))
                {
                    if (start)
                        dnvOkay = acc.StartConversion();
                    else 
                        dnvOkay = acc.StopConversion(); 
                }
            }
            catch
            {
                dnvOkay = false;
            }

            return dnvOkay;
        }
        private bool FinalizeDnv()
        {
            bool dnvOkay = true;
            try
            {
                if (this.Convs.DefaultConv == null || this.Convs.DefaultConv.Dnv == null)
                    return false;
                // Same Uri construction and default-conversion precondition as StartStopDnv; any
                // exception results in false.
                using (var acc = new ServiceAccessor(new Uri(string.Format(
                    "velmerix.dnv://{0}@{1}:{2}/",
                    Program.Settings.Selection.DnvUser,
                        this.Convs.DefaultConv.Dnv.Host,
                        this.Convs.DefaultConv.Dnv.Port), UriKind.Absolute)))
                {
                    // Every logger model of the project is passed to Finalize in one collection.
                    // The list is cleared afterwards whether Finalize succeeded or threw.
                    var list = new Collection<IDataLogger>();
                    try
                    {
                        foreach (var logger in this.Loggers)
                        {
                            list.Add((IDataLogger)logger.Model);
                        }

                        dnvOkay = acc.Finalize(list);
                    }
                    finally
                    {
                        if (list != null)
                        {
                            list.Clear();
                            list = null;
                        }
                    }
                }
            }
            catch
            {
                dnvOkay = false;
            }

            return dnvOkay;
        }


    }
}
