/*
 * Dialog that shows the logger's effective transport configuration as the new destination. It
 * binds a combo box to the logger's transport-configuration table after removing the rows that use
 * no network and the row of that configuration. The combo box starts with no selection, and OK is
 * enabled only while an entry is chosen. The caller reads the choice from OldTranspConf.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.Controller.Transport;

namespace DE.Velmerix.UniConf.Gui.View.Components
{
    /// <summary>
    /// Moving a logger to a new server: shows the new destination (the logger's transport
    /// configuration and its server) and lets the user choose the transport configuration of the
    /// server the logger still polls, out of the project's configurations that use a network.
    /// </summary>
    public class DSelectOldNewFtp : Form
    {
        private readonly TransportConfigCtrl newTConfig;

        public DSelectOldNewFtp(DataLoggerCtrl logger)
        {
            InitializeComponent();
            newTConfig = logger.EffectiveTConfig;
            lbNewValue.Text = Describe(newTConfig);

            // The logger's own configuration is the new destination, so it is no choice for the old one.
            DataTable table = logger.TransportConfigsTable;
            // Select() returns an array of the rows, so rows can be deleted while it is iterated.
            foreach (DataRow row in table.Select())
            {
                TransportConfigCtrl tc = (TransportConfigCtrl)row["Value"];
                if (!tc.UseAnyNetwork || tc == newTConfig)
                    row.Delete();
            }
            // Commits the deletions so the deleted rows leave the table and the bound combo box
            // never lists them.
            table.AcceptChanges();
            // Shows the Display column; SelectedValue returns the TransportConfigCtrl stored in
            // the Value column.
            cbOld.DisplayMember = "Display";
            cbOld.ValueMember = "Value";
            cbOld.DataSource = table;
        }

        /// <summary>
        /// The transport configuration of the old server; null without a choice.
        /// </summary>
        public TransportConfigCtrl OldTranspConf
        {
            get { return cbOld.SelectedIndex < 0 ? null : (TransportConfigCtrl)cbOld.SelectedValue; }
        }

        private static string Describe(TransportConfigCtrl tc)
        {
            // Gives the name, two spaces and the target location in parentheses, e.g. name A with
            // location L reads "A  (L)". Model must be a TransportConfiguration or the cast
            // throws.
            return tc.Name + "  (" + ((TransportConfiguration)tc.Model).Target.Location + ")";
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Binding selects the first entry; the user has to choose.
            cbOld.SelectedIndex = -1;
            // Run once by hand to clear lbOldServer and disable OK. The handler is attached only
            // afterwards, so the reset above does not call it.
            cbOld_SelectedIndexChanged(cbOld, EventArgs.Empty);
            cbOld.SelectedIndexChanged += new EventHandler(cbOld_SelectedIndexChanged);
        }

        private void cbOld_SelectedIndexChanged(object sender, EventArgs e)
        {
            TransportConfigCtrl old = OldTranspConf;
            lbOldServer.Text = old == null ? string.Empty : Describe(old);
            btOk.Enabled = old != null;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DSelectOldNewFtp));
            this.tableLayout = new TableLayoutPanel();
            this.lbInfo = new Label();
            this.lbNew = new Label();
            this.lbNewValue = new Label();
            this.lbOld = new Label();
            this.cbOld = new ComboBox();
            this.lbOldServer = new Label();
            this.buttonPanel = new FlowLayoutPanel();
            this.btCancel = new Button();
            this.btOk = new Button();
            this.tableLayout.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayout
            // 
            resources.ApplyResources(this.tableLayout, "tableLayout");
            this.tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tableLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tableLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tableLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tableLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayout.Controls.Add(this.lbInfo, 0, 0);
            this.tableLayout.SetColumnSpan(this.lbInfo, 2);
            this.tableLayout.Controls.Add(this.lbNew, 0, 1);
            this.tableLayout.Controls.Add(this.lbNewValue, 1, 1);
            this.tableLayout.Controls.Add(this.lbOld, 0, 2);
            this.tableLayout.Controls.Add(this.cbOld, 1, 2);
            this.tableLayout.Controls.Add(this.lbOldServer, 1, 3);
            this.tableLayout.Controls.Add(this.buttonPanel, 0, 4);
            this.tableLayout.SetColumnSpan(this.buttonPanel, 2);
            this.tableLayout.Dock = DockStyle.Fill;
            this.tableLayout.Name = "tableLayout";
            // 
            // lbInfo
            // 
            resources.ApplyResources(this.lbInfo, "lbInfo");
            this.lbInfo.AutoSize = true;
            this.lbInfo.Name = "lbInfo";
            // 
            // lbNew
            // 
            resources.ApplyResources(this.lbNew, "lbNew");
            this.lbNew.Anchor = AnchorStyles.Left;
            this.lbNew.AutoSize = true;
            this.lbNew.Name = "lbNew";
            // 
            // lbNewValue
            // 
            resources.ApplyResources(this.lbNewValue, "lbNewValue");
            this.lbNewValue.Anchor = AnchorStyles.Left;
            this.lbNewValue.AutoSize = true;
            this.lbNewValue.Name = "lbNewValue";
            // 
            // lbOld
            // 
            resources.ApplyResources(this.lbOld, "lbOld");
            this.lbOld.Anchor = AnchorStyles.Left;
            this.lbOld.AutoSize = true;
            this.lbOld.Name = "lbOld";
            // 
            // cbOld
            // 
            resources.ApplyResources(this.cbOld, "cbOld");
            this.cbOld.Dock = DockStyle.Fill;
            this.cbOld.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbOld.Name = "cbOld";
            // 
            // lbOldServer
            // 
            resources.ApplyResources(this.lbOldServer, "lbOldServer");
            this.lbOldServer.AutoSize = true;
            this.lbOldServer.Name = "lbOldServer";
            // 
            // buttonPanel
            // 
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonPanel.AutoSize = true;
            this.buttonPanel.Controls.Add(this.btCancel);
            this.buttonPanel.Controls.Add(this.btOk);
            this.buttonPanel.FlowDirection = FlowDirection.RightToLeft;
            this.buttonPanel.Name = "buttonPanel";
            // 
            // btCancel
            // 
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Name = "btCancel";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // btOk
            // 
            resources.ApplyResources(this.btOk, "btOk");
            this.btOk.DialogResult = DialogResult.OK;
            this.btOk.Name = "btOk";
            this.btOk.UseVisualStyleBackColor = true;
            // 
            // DSelectOldNewFtp
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.btOk;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.Controls.Add(this.tableLayout);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DSelectOldNewFtp";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.tableLayout.ResumeLayout(false);
            this.tableLayout.PerformLayout();
            this.buttonPanel.ResumeLayout(false);
            this.buttonPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private TableLayoutPanel tableLayout;
        private Label lbInfo;
        private Label lbNew;
        private Label lbNewValue;
        private Label lbOld;
        private ComboBox cbOld;
        private Label lbOldServer;
        private FlowLayoutPanel buttonPanel;
        private Button btCancel;
        private Button btOk;
    }
}
