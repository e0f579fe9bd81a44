/*
 * Offers memory cards in one drop-down list, from three sources in this order: subfolders of a
 * folder named by an environment variable, ready removable drives, and, when ListLoggers is set,
 * the connected loggers from CompleteControl.DeviceInfoList. FillList rebuilds the list, keeps the
 * earlier selection by URI when it still exists and otherwise selects the first entry. The filling
 * flag mutes the change events that FillList itself causes, and the refresh button compares the
 * URI before and after to raise MediaChanged only on a real change.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using DE.Velmerix.UniConf.Gui.Controller;
using DE.Velmerix.UniConf.Gui.Controller.Stp;

namespace DE.Velmerix.UniConf.Gui.View.Components
{
    /// <summary>
    /// Picks a memory card: a card folder under the folder that the environment variable
    /// SIMLOGGER_CARDS names, or the root folder of a removable drive; with
    /// <see cref="ListLoggers"/> also the card inside a connected logger.
    /// </summary>
    public class CfcSelectDriveEx : UserControl
    {
        /// <summary>
        /// Provides the format text for logger entries.
        /// </summary>
        private static readonly ResourceManager res = new ResourceManager(typeof(CfcSelectDriveEx));

        private const string CardsVariable = "SIMLOGGER_CARDS";
        private const string FilePrefix = "velmerix.file:///";
        private const string LoggerPrefix = "velmerix.uc2p:///";

        private bool listLoggers;
        /// <summary>
        /// True only while FillList runs; clearing and reselecting items fire SelectedIndexChanged,
        /// and this flag keeps those from reaching MediaChanged.
        /// </summary>
        private bool filling;

        public CfcSelectDriveEx()
        {
            // InitializeComponent must come first, since FillList works on cbMedia.
            InitializeComponent();
            FillList();
        }

        #region Properties

        /// <summary>
        /// The selected card as URI (<c>velmerix.file:///folder</c>, or <c>velmerix.uc2p:///n</c>
        /// for the card in the logger on COMn); null when nothing is selected.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ContainerPath => (cbMedia.SelectedItem as Medium)?.Uri;

        /// <summary>
        /// While true, a change of the selection raises no <see cref="MediaChanged"/>.
        /// </summary>
        public bool IgnoreChanges { get; set; }

        /// <summary>
        /// The connected loggers are listed too.
        /// </summary>
        internal bool ListLoggers
        {
            get { return listLoggers; }
            set
            {
                listLoggers = value;
                // The list is rebuilt at once; no MediaChanged follows here, even when the
                // selection moves, because FillList mutes it.
                FillList();
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// The selected card changed.
        /// </summary>
        public event EventHandler<EventArgs> MediaChanged;

        private void OnMediaChanged(EventArgs e)
        {
            if (!IgnoreChanges)
            {
                MediaChanged?.Invoke(this, e);
            }
        }

        #endregion

        #region Event handlers

        private void btRefresh_Click(object sender, EventArgs e)
        {
            // FillList's own selection changes are muted, so the change is found by comparing
            // URIs: a selected drive that was removed makes the first entry selected, and that
            // raises the event once.
            string before = ContainerPath;
            FillList();
            if (ContainerPath != before)
            {
                OnMediaChanged(EventArgs.Empty);
            }
        }

        private void cbMedia_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!filling)
            {
                OnMediaChanged(EventArgs.Empty);
            }
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Reads the cards anew; the selected card stays selected while it is there, else the first
        /// one is.
        /// </summary>
        private void FillList()
        {
            // Read before Clear, which empties the selection and would make ContainerPath null.
            string selected = ContainerPath;
            filling = true;
            cbMedia.BeginUpdate();
            cbMedia.Items.Clear();
            string cards = Environment.GetEnvironmentVariable(CardsVariable);
            // A missing variable or a folder that does not exist just leaves out the card folders.
            if (!string.IsNullOrEmpty(cards) && Directory.Exists(cards))
            {
                // Sorted case-insensitively so that the order does not depend on what the file
                // system returns.
                foreach (string folder in Directory.GetDirectories(cards).OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
                {
                    cbMedia.Items.Add(new Medium(folder, FilePrefix + folder));
                }
            }
            // IsReady leaves out removable drives with no medium inside.
            foreach (DriveInfo drive in DriveInfo.GetDrives().Where(d => d.DriveType == DriveType.Removable && d.IsReady))
            {
                cbMedia.Items.Add(new Medium(drive.RootDirectory.FullName, FilePrefix + drive.RootDirectory.FullName));
            }
            if (listLoggers)
            {
                foreach (ConnDeviceInfo device in CompleteControl.DeviceInfoList.Values.OrderBy(d => d.Port))
                {
                    string text = string.Format(res.GetString("LoggerItem"), device.SerialNo, device.Port);
                    // The port is taken as "COMn": Substring(3) drops the first three characters
                    // and the rest is parsed, so "COM7" gives a URI ending in 7; a port of another
                    // shape throws.
                    cbMedia.Items.Add(new Medium(text, LoggerPrefix + int.Parse(device.Port.Substring(3), CultureInfo.InvariantCulture)));
                }
            }
            // FirstOrDefault gives null when the old URI is gone or there was none, and a null
            // SelectedItem leaves no selection.
            cbMedia.SelectedItem = cbMedia.Items.Cast<Medium>().FirstOrDefault(m => m.Uri == selected);
            // An empty list stays without selection, so ContainerPath is null.
            if (cbMedia.SelectedIndex < 0 && cbMedia.Items.Count > 0)
            {
                cbMedia.SelectedIndex = 0;
            }
            cbMedia.EndUpdate();
            filling = false;
        }

        /// <summary>
        /// One card of the list: its text and its URI.
        /// </summary>
        private class Medium
        {
            public Medium(string text, string uri)
            {
                Text = text;
                Uri = uri;
            }

            public string Text { get; }
            public string Uri { get; }

            /// <summary>
            /// The combo box shows each item through ToString, so this decides the visible text.
            /// </summary>
            public override string ToString()
            {
                return Text;
            }
        }

        #endregion

        #region Designer generated code

        private TableLayoutPanel table;
        private ComboBox cbMedia;
        private Button btRefresh;

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CfcSelectDriveEx));
            this.table = new TableLayoutPanel();
            this.cbMedia = new ComboBox();
            this.btRefresh = new Button();
            this.table.SuspendLayout();
            this.SuspendLayout();
            // 
            // table
            // 
            resources.ApplyResources(this.table, "table");
            this.table.ColumnCount = 2;
            this.table.RowCount = 1;
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.table.Controls.Add(this.cbMedia, 0, 0);
            this.table.Controls.Add(this.btRefresh, 1, 0);
            this.table.Name = "table";
            // 
            // cbMedia
            // 
            resources.ApplyResources(this.cbMedia, "cbMedia");
            this.cbMedia.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbMedia.FormattingEnabled = true;
            this.cbMedia.Name = "cbMedia";
            this.cbMedia.SelectedIndexChanged += new EventHandler(this.cbMedia_SelectedIndexChanged);
            // 
            // btRefresh
            // 
            resources.ApplyResources(this.btRefresh, "btRefresh");
            this.btRefresh.Name = "btRefresh";
            this.btRefresh.UseVisualStyleBackColor = true;
            this.btRefresh.Click += new EventHandler(this.btRefresh_Click);
            // 
            // CfcSelectDriveEx
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.table);
            this.Name = "CfcSelectDriveEx";
            this.table.ResumeLayout(false);
            this.table.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
