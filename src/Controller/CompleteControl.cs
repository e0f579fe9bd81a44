using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Base.Storage;
using DE.Velmerix.UniConf.Gui.Controller.Components.Encryption;
using DE.Velmerix.UniConf.Gui.Controller.Conf;
using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.Controller.Stp;
using DE.Velmerix.UniConf.Gui.Properties;
using DE.Velmerix.UniConf.GuiBase.TaskDialog;

namespace DE.Velmerix.UniConf.Gui.Controller
{
    /// <summary>
    /// The root of the controller tree (one per program): the open project summary, the connected
    /// loggers, the log and the password prompt.
    /// </summary>
    [Serializable]
    public class CompleteControl : Ctrl
    {
        private static CompleteControl instance;
        private static Dictionary<string, ConnDeviceInfo> deviceInfoList;

        private CompleteControl()
            : base(null)
        {
        }

        public static CompleteControl GetInstance()
        {
            return instance ?? (instance = new CompleteControl());
        }

        #region connected devices

        /// <summary>
        /// The connected loggers by serial number, read from the ports when first asked for after
        /// <see cref="InvalidateDeviceInfoList"/>.
        /// </summary>
        public static Dictionary<string, ConnDeviceInfo> DeviceInfoList
        {
            get
            {
                if (deviceInfoList == null)
                {
                    deviceInfoList = ReadDeviceInfoList(null);
                }
                return deviceInfoList;
            }
        }

        public static void InvalidateDeviceInfoList()
        {
            deviceInfoList = null;
        }

        /// <summary>
        /// Reads the ports again; a logger that was not in the list before is marked new.
        /// </summary>
        /// <returns>true when loggers came or went</returns>
        public static bool RefreshDeviceInfoList()
        {
            var old = deviceInfoList ?? new Dictionary<string, ConnDeviceInfo>();
            var now = ReadDeviceInfoList(old);
            bool changed = now.Count != old.Count || now.Keys.Any(k => !old.ContainsKey(k));
            deviceInfoList = now;
            return changed;
        }

        /// <summary>
        /// The ports with a logger: Value the port, Display the port and the logger's serial number.
        /// </summary>
        public static DataTable PortTable
        {
            get
            {
                DataTable table = new DataTable { Locale = CultureInfo.InvariantCulture };
                table.Columns.Add(new DataColumn("Value", typeof(string)));
                table.Columns.Add(new DataColumn("Display", typeof(string)));
                foreach (ConnDeviceInfo dev in DeviceInfoList.Values.OrderBy(d => d.Port))
                {
                    table.Rows.Add(dev.Port, string.Format(CultureInfo.InvariantCulture, "{0} ({1})", dev.Port, dev.SerialNo));
                }
                return table;
            }
        }

        private static Dictionary<string, ConnDeviceInfo> ReadDeviceInfoList(Dictionary<string, ConnDeviceInfo> known)
        {
            var list = new Dictionary<string, ConnDeviceInfo>();
            foreach (string port in UniCAN2Stp.GetPorts())
            {
                using (var stp = new UniCAN2Stp())
                {
                    stp.Connect(port);
                    if (!stp.Connected || !stp.IdentifyDevice(out uint fwVersion, out uint deviceType, out _, out string serial,
                            out string hwRevision, out bool overload, out bool encrypted) || string.IsNullOrEmpty(serial))
                    {
                        continue;
                    }
                    list[serial] = new ConnDeviceInfo
                    {
                        Port = port,
                        SerialNo = serial,
                        DeviceType = deviceType,
                        FwVersion = fwVersion,
                        HwRevision = hwRevision,
                        Instrumentation = new InstrumentationInfo(stp.GetInstrumentation()),
                        Licensing = new LicenseInfo(stp.GetLicensing()),
                        Capabilities = stp.GetCapabilities(),
                        HasOverload = overload,
                        IsEncrypted = encrypted,
                        IsNew = known != null && (!known.TryGetValue(serial, out ConnDeviceInfo old) || old.IsNew)
                    };
                }
            }
            return list;
        }

        #endregion

        #region open project summary

        /// <summary>
        /// The controller of the open project summary; null when none is open.
        /// </summary>
        public ProjectSummaryCtrl Summary { get; private set; }

        /// <summary>
        /// Opens a project summary in place of the open one.
        /// </summary>
        public ProjectSummaryCtrl OpenSummary(ProjectSummary model)
        {
            Summary?.Dispose();
            Summary = model == null ? null : new ProjectSummaryCtrl(this, model);
            Modified = false;
            SummaryFile = null;
            return Summary;
        }

        /// <summary>
        /// The file of the open summary; null until it was opened from or saved to a file.
        /// </summary>
        public string SummaryFile { get; private set; }

        /// <summary>
        /// Opens the summary of the file, compressed and encrypted by its extension.
        /// </summary>
        /// <returns>null when the file could not be read or no password was given</returns>
        public ProjectSummaryCtrl LoadSummary(string file)
        {
            try
            {
                LoadSaveHelper.GetCompressEnc(file, ApplicationResources.ProjectSummaryExt, out bool compr, out bool enc);
                string pwd = null;
                if (enc && !AskForPasswort(false, out pwd))
                    return null;
                ProjectSummary model;
                using (var stream = new LoadFromProtectedStream(ProjEncrStrength, file, pwd, compr))
                    model = StorageFactory<IProjectStorage>.GetStorage(stream, new Uri(file).ToString()).LoadSummary();
                OpenSummary(model);
                SummaryFile = file;
                return Summary;
            }
            catch (Exception ex)
            {
                Log(CtrlLogLevel.Error, "{0}: {1}", file, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Saves the open summary to the file, compressed and encrypted by its extension.
        /// </summary>
        public bool SaveSummary(string file)
        {
            try
            {
                LoadSaveHelper.GetCompressEnc(file, ApplicationResources.ProjectSummaryExt, out bool compr, out bool enc);
                string pwd = null;
                if (enc && !AskForPasswort(true, out pwd))
                    return false;
                using (var stream = new SaveToProtectedStream(ProjEncrStrength, file, pwd, compr))
                    StorageFactory<IProjectStorage>.GetStorage(stream, new Uri(file).ToString()).Write((ProjectSummary)Summary.Model);
                Summary.Configs.Saved();
                foreach (ProjectCtrl project in Summary.Projects.Projects)
                    project.Saved();
                SummaryFile = file;
                Modified = false;
                return true;
            }
            catch (Exception ex)
            {
                Log(CtrlLogLevel.Error, "{0}: {1}", file, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Before an export: a modified summary must be saved first; the user may refuse.
        /// </summary>
        /// <returns>true when nothing is left unsaved</returns>
        public bool ProjectSaveRequest(View.ExplorerPane owner)
        {
            if (!Modified)
                return true;
            if (TskDialog.MessageBox(owner?.MainAppWindow, ApplicationResources.ApplicationName, MainTextResources.SaveRequest,
                    string.Empty, eTaskDialogButtons.YesNo, eSysIcons.Question) != DialogResult.Yes)
                return false;
            string file = SummaryFile;
            if (file == null)
            {
                using (var dlg = new SaveFileDialog { Filter = ApplicationResources.ProjectSummarySaveFilter, InitialDirectory = Settings.Default.ProjSummaryDir })
                {
                    if (dlg.ShowDialog(owner) != DialogResult.OK)
                        return false;
                    file = dlg.FileName;
                }
            }
            return SaveSummary(file);
        }

        /// <summary>
        /// Something changed since the summary was opened or saved.
        /// </summary>
        public bool Modified { get; private set; }

        protected override void SetModified()
        {
            Modified = true;
        }

        public bool IsOpenProject => Summary?.Projects.Projects.Any() ?? false;

        public ReadOnlyDictionary<string, DataLoggerCtrl> LoggersDict => Summary?.Projects.Projects.FirstOrDefault()?.LoggersDict;

        public IEnumerable<ConfigurationCtrl> Configurations => Summary?.Configs.Configs ?? Enumerable.Empty<ConfigurationCtrl>();

        /// <summary>
        /// The measurement configurations: Value the controller, Display its name.
        /// </summary>
        public DataTable ConfigsTable
        {
            get
            {
                DataTable table = new DataTable { Locale = CultureInfo.InvariantCulture };
                table.Columns.Add(new DataColumn("Value", typeof(ConfigurationCtrl)));
                table.Columns.Add(new DataColumn("Display", typeof(string)));
                foreach (ConfigurationCtrl cfg in Configurations)
                {
                    table.Rows.Add(cfg, cfg.Name);
                }
                return table;
            }
        }

        /// <summary>
        /// The strength of the encryption of project and configuration files.
        /// </summary>
        public eEncryptionStrength ProjEncrStrength { get; set; } = eEncryptionStrength.High;

        #endregion

        #region log and prompts

        public void Log(CtrlLogLevel level, string format, params object[] args)
        {
            string text = args.Length == 0 ? format : string.Format(CultureInfo.CurrentCulture, format, args);
            if (level == CtrlLogLevel.Error)
                LLog.Error(text, null);
            else
                LLog.Warn(text);
        }

        /// <summary>
        /// Asks for the password of a file; a new password is typed twice.
        /// </summary>
        /// <returns>false when the user cancelled</returns>
        public bool AskForPasswort(bool newPwd, out string pwd)
        {
            pwd = null;
            using (Form form = new Form
            {
                Text = ApplicationResources.ApplicationName,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                StartPosition = FormStartPosition.CenterParent,
                MinimizeBox = false,
                MaximizeBox = false,
                ClientSize = new Size(300, newPwd ? 130 : 100)
            })
            {
                var label = new Label { Text = MainTextResources.PasswordPrompt, Location = new Point(12, 12), AutoSize = true };
                var box = new TextBox { UseSystemPasswordChar = true, Location = new Point(12, 34), Width = 276 };
                var repeat = new TextBox { UseSystemPasswordChar = true, Location = new Point(12, 62), Width = 276, Visible = newPwd };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(132, form.ClientSize.Height - 34) };
                var cancel = new Button { Text = GuiBase.Properties.GuiBaseResources.Button("Cancel"), DialogResult = DialogResult.Cancel, Location = new Point(213, form.ClientSize.Height - 34) };
                form.Controls.AddRange(new Control[] { label, box, repeat, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                while (form.ShowDialog() == DialogResult.OK)
                {
                    if (!newPwd || box.Text == repeat.Text)
                    {
                        pwd = box.Text;
                        return true;
                    }
                    repeat.Text = string.Empty;
                }
            }
            return false;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Summary?.Dispose();
                Summary = null;
            }
        }
    }
}
