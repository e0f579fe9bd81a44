/*
 * Dialog around a CfcSelectDriveEx control that lists card drives and, if asked, loggers. OK stays
 * disabled until the control reports a selected card. The caller reads the choice from
 * ContainerPath after the dialog closes with OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DE.Velmerix.UniConf.Gui.View.Components
{
    /// <summary>
    /// Asks for the memory card to write to: a card in a card reader, or (unless the constructor
    /// says otherwise) the card inside a connected logger.
    /// </summary>
    public class DSelectCardDrive : Form
    {
        /// <summary>
        /// Lists the card folders, the removable drives and the connected loggers.
        /// </summary>
        public DSelectCardDrive()
            : this(true)
        {
        }

        /// <param name="withLoggers">the cards inside the connected loggers are listed too</param>
        public DSelectCardDrive(bool withLoggers)
        {
            InitializeComponent();
            // Set after InitializeComponent, which creates the control.
            cfcSelectDrive.ListLoggers = withLoggers;
            // Covers a card that is already selected when the dialog opens; later changes arrive
            // through MediaChanged.
            btOk.Enabled = ContainerPath != null;
        }

        /// <summary>
        /// The selected card (see <see cref="CfcSelectDriveEx.ContainerPath"/>); null for none.
        /// </summary>
        public string ContainerPath => cfcSelectDrive.ContainerPath;

        /// <summary>
        /// Wired in InitializeComponent and run on each media change, so OK is enabled exactly
        /// while ContainerPath is non-null.
        /// </summary>
        private void cfcSelectDrive_MediaChanged(object sender, EventArgs e)
        {
            btOk.Enabled = ContainerPath != null;
        }

        #region Designer generated code

        private TableLayoutPanel table;
        private Label lbSelect;
        private CfcSelectDriveEx cfcSelectDrive;
        private FlowLayoutPanel buttons;
        private Button btOk;
        private Button btCancel;

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DSelectCardDrive));
            this.table = new TableLayoutPanel();
            this.lbSelect = new Label();
            this.cfcSelectDrive = new CfcSelectDriveEx();
            this.buttons = new FlowLayoutPanel();
            this.btOk = new Button();
            this.btCancel = new Button();
            this.table.SuspendLayout();
            this.buttons.SuspendLayout();
            this.SuspendLayout();
            // 
            // table
            // 
            resources.ApplyResources(this.table, "table");
            this.table.ColumnCount = 1;
            this.table.RowCount = 3;
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.table.Controls.Add(this.lbSelect, 0, 0);
            this.table.Controls.Add(this.cfcSelectDrive, 0, 1);
            this.table.Controls.Add(this.buttons, 0, 2);
            this.table.Name = "table";
            // 
            // lbSelect
            // 
            resources.ApplyResources(this.lbSelect, "lbSelect");
            this.lbSelect.Name = "lbSelect";
            // 
            // cfcSelectDrive
            // 
            resources.ApplyResources(this.cfcSelectDrive, "cfcSelectDrive");
            this.cfcSelectDrive.Name = "cfcSelectDrive";
            this.cfcSelectDrive.MediaChanged += new EventHandler<EventArgs>(this.cfcSelectDrive_MediaChanged);
            // 
            // buttons
            // 
            resources.ApplyResources(this.buttons, "buttons");
            this.buttons.FlowDirection = FlowDirection.RightToLeft;
            this.buttons.Controls.Add(this.btCancel);
            this.buttons.Controls.Add(this.btOk);
            this.buttons.Name = "buttons";
            // 
            // btOk
            // 
            resources.ApplyResources(this.btOk, "btOk");
            this.btOk.DialogResult = DialogResult.OK;
            this.btOk.Name = "btOk";
            this.btOk.UseVisualStyleBackColor = true;
            // 
            // btCancel
            // 
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Name = "btCancel";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // DSelectCardDrive
            // 
            this.AcceptButton = this.btOk;
            this.CancelButton = this.btCancel;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.table);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DSelectCardDrive";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.table.ResumeLayout(false);
            this.table.PerformLayout();
            this.buttons.ResumeLayout(false);
            this.buttons.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
