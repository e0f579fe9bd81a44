/*
 * Collects the target file and the restart choice, which ExportDnvConfPg2 reads through FileName
 * and RestartService. The constructor looks up the address of the default conversion's service. It
 * shows the host and port, or shows a no-service text and disables the restart box. Next is
 * enabled only while the trimmed path is non-empty. This is checked on every text change and again
 * when the page opens.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.GuiBase.Wizard.Controls;

namespace DE.Velmerix.UniConf.Gui.View.Wizards
{
    /// <summary>
    /// Page one of ExportDnvConfWz: the target file, and whether the conversion service of the
    /// default conversion restarts the conversion afterwards.
    /// </summary>
    public class ExportDnvConfPg1 : WizardBannerPage
    {
        /// <summary>
        /// Supplies the texts "NoService", "Service" and "FileFilter".
        /// </summary>
        private readonly ComponentResourceManager res = new ComponentResourceManager(typeof(ExportDnvConfPg1));

        internal ExportDnvConfPg1(ProjectCtrl project)
        {
            InitializeComponent();
            // The null-conditional yields null both when there is no default conversion and when
            // it has no service address.
            DnvAddress dnv = project.Convs.DefaultConv?.Dnv;
            lbService.Text = dnv == null
                ? res.GetString("NoService")
                : string.Format(res.GetString("Service"), dnv.Host, dnv.Port);
            // A disabled box makes RestartService false even if it is still checked.
            cbRestart.Enabled = dnv != null;
        }

        /// <summary>
        /// The file the configuration is written to.
        /// </summary>
        internal string FileName
        {
            // Trimmed, so a path made only of spaces counts as empty.
            get { return tbFile.Text.Trim(); }
        }

        internal bool RestartService
        {
            get { return cbRestart.Enabled && cbRestart.Checked; }
        }

        protected override void OnOpening(EventArgs e)
        {
            base.OnOpening(e);
            // Called directly because the text has not changed yet when the page first opens, and
            // Next would otherwise keep its previous state.
            tbFile_TextChanged(tbFile, EventArgs.Empty);
        }

        private void tbFile_TextChanged(object sender, EventArgs e)
        {
            PageSettings.NextButtonSettings.Enabled = FileName.Length > 0;
            // Tells the wizard to apply the changed PageSettings to its buttons.
            OnUpdateWizardSettingsRequired(EventArgs.Empty);
        }

        private void btBrowse_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.Filter = res.GetString("FileFilter");
                // Starts the dialog from the path already typed.
                sfd.FileName = FileName;
                if (sfd.ShowDialog(this) == DialogResult.OK)
                    tbFile.Text = sfd.FileName;
            }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExportDnvConfPg1));
            this.tableLayout = new TableLayoutPanel();
            this.lbFile = new Label();
            this.tbFile = new TextBox();
            this.btBrowse = new Button();
            this.lbService = new Label();
            this.cbRestart = new CheckBox();
            this.Contents.SuspendLayout();
            this.tableLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // Contents
            // 
            this.Contents.Controls.Add(this.tableLayout);
            // 
            // tableLayout
            // 
            resources.ApplyResources(this.tableLayout, "tableLayout");
            this.tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tableLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tableLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tableLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tableLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tableLayout.Controls.Add(this.lbFile, 0, 0);
            this.tableLayout.SetColumnSpan(this.lbFile, 2);
            this.tableLayout.Controls.Add(this.tbFile, 0, 1);
            this.tableLayout.Controls.Add(this.btBrowse, 1, 1);
            this.tableLayout.Controls.Add(this.lbService, 0, 2);
            this.tableLayout.SetColumnSpan(this.lbService, 2);
            this.tableLayout.Controls.Add(this.cbRestart, 0, 3);
            this.tableLayout.SetColumnSpan(this.cbRestart, 2);
            this.tableLayout.Dock = DockStyle.Fill;
            this.tableLayout.Name = "tableLayout";
            // 
            // lbFile
            // 
            resources.ApplyResources(this.lbFile, "lbFile");
            this.lbFile.AutoSize = true;
            this.lbFile.Name = "lbFile";
            // 
            // tbFile
            // 
            resources.ApplyResources(this.tbFile, "tbFile");
            this.tbFile.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.tbFile.Name = "tbFile";
            this.tbFile.TextChanged += new EventHandler(this.tbFile_TextChanged);
            // 
            // btBrowse
            // 
            resources.ApplyResources(this.btBrowse, "btBrowse");
            this.btBrowse.AutoSize = true;
            this.btBrowse.Name = "btBrowse";
            this.btBrowse.UseVisualStyleBackColor = true;
            this.btBrowse.Click += new EventHandler(this.btBrowse_Click);
            // 
            // lbService
            // 
            resources.ApplyResources(this.lbService, "lbService");
            this.lbService.AutoSize = true;
            this.lbService.Name = "lbService";
            // 
            // cbRestart
            // 
            resources.ApplyResources(this.cbRestart, "cbRestart");
            this.cbRestart.AutoSize = true;
            this.cbRestart.Name = "cbRestart";
            this.cbRestart.UseVisualStyleBackColor = true;
            // 
            // ExportDnvConfPg1
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "ExportDnvConfPg1";
            this.Contents.ResumeLayout(false);
            this.tableLayout.ResumeLayout(false);
            this.tableLayout.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private TableLayoutPanel tableLayout;
        private Label lbFile;
        private TextBox tbFile;
        private Button btBrowse;
        private Label lbService;
        private CheckBox cbRestart;
    }
}
