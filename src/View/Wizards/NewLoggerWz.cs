using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.GuiBase.Attributes;
using DE.Velmerix.UniConf.GuiBase.Wizard;
using DE.Velmerix.UniConf.GuiBase.Wizard.Controls;

namespace DE.Velmerix.UniConf.Gui.View.Wizards
{
    /// <summary>
    /// Wizard for new loggers of a project: logger type, first serial number and count. The caller
    /// presets the values and, after OK, creates the loggers with ProjectCtrl.CreateLoggers.
    /// </summary>
    public class NewLoggerWz : WizardForm
    {
        /// <param name="ssl">the project's transport configuration is the SSL variant: only logger
        /// types of the SSL family are offered, else only the others</param>
        public NewLoggerWz(bool ssl)
        {
            InitializeComponent();
            foreach (DataRow row in EnumDescriptionConverter.GetEnumAsDataTable(typeof(eLoggerType)).Rows)
            {
                eLoggerType type = (eLoggerType)row[0];
                if (LoggerFamiliyAttribute.IsIav(type) == ssl)
                    cbType.Items.Add(new NewProjectWz.Choice(type, (string)row[1]));
            }
            cbType.SelectedIndex = 0;
            cbType.SelectedIndexChanged += (s, e) => ShowSerNo();
            tbSerNo.TextChanged += (s, e) => Check();
            tbSerNo.Validated += (s, e) => ShowSerNo();
            Pages.Add("Page 1", page);
            Check();
        }

        /// <summary>
        /// Number of loggers, numbered up from <see cref="SerNo"/>.
        /// </summary>
        public int Count
        {
            get { return (int)numCount.Value; }
            set { numCount.Value = value; }
        }

        /// <summary>
        /// A type that is not offered leaves the selection as it is.
        /// </summary>
        public eLoggerType LoggerType
        {
            get { return (eLoggerType)((NewProjectWz.Choice)cbType.SelectedItem).Value; }
            set
            {
                foreach (NewProjectWz.Choice c in cbType.Items)
                {
                    if ((eLoggerType)c.Value == value)
                        cbType.SelectedItem = c;
                }
            }
        }

        /// <summary>
        /// The first serial number; read, it is in the form the project stores (see
        /// <see cref="CheckSerNo"/>) when it is valid.
        /// </summary>
        public string SerNo
        {
            get
            {
                string sn = tbSerNo.Text;
                CheckSerNo(ref sn, LoggerType);
                return sn;
            }
            set { tbSerNo.Text = value; }
        }

        /// <summary>
        /// Checks a serial number with ProjectCtrl.CheckLoggerSerNr (empty, format) and gives it
        /// the family suffix of the logger type (DataLoggerCtrl.CorrectSerialNrExt), e.g. "0042"
        /// becomes "42-CAN2L", and "42-CAN2L" of a UniCAN 3 type becomes "42-UC3DL". serNo is
        /// changed only when it is valid.
        /// </summary>
        /// <returns>null or the error text</returns>
        internal static string CheckSerNo(ref string serNo, eLoggerType type)
        {
            string sn = serNo;
            string err = ProjectCtrl.CheckLoggerSerNr(ref sn, null, type);
            if (err == null)
            {
                DataLoggerCtrl.CorrectSerialNrExt(ref sn, type);
                serNo = sn;
            }
            return err;
        }

        protected override void OnLoad(EventArgs e)
        {
            ShowSerNo();
            base.OnLoad(e);
        }

        /// <summary>
        /// Shows the serial number in its checked form.
        /// </summary>
        private void ShowSerNo()
        {
            tbSerNo.Text = SerNo;
            Check();
        }

        private void Check()
        {
            string sn = tbSerNo.Text;
            NewProjectWz.ShowError(page, lbError, CheckSerNo(ref sn, LoggerType));
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NewLoggerWz));
            this.page = new NewProjectWz.Page();
            this.table = new TableLayoutPanel();
            this.lbType = new Label();
            this.cbType = new ComboBox();
            this.lbSerNo = new Label();
            this.tbSerNo = new TextBox();
            this.lbCount = new Label();
            this.numCount = new NumericUpDown();
            this.lbError = new Label();
            ((ISupportInitialize)this.numCount).BeginInit();
            this.page.SuspendLayout();
            this.table.SuspendLayout();
            this.SuspendLayout();
            //
            // page
            //
            this.page.Contents.Controls.Add(this.table);
            resources.ApplyResources(this.page, "page");
            //
            // table
            //
            this.table.ColumnCount = 2;
            this.table.ColumnStyles.Add(new ColumnStyle());
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.table.Controls.Add(this.lbType, 0, 0);
            this.table.Controls.Add(this.cbType, 1, 0);
            this.table.Controls.Add(this.lbSerNo, 0, 1);
            this.table.Controls.Add(this.tbSerNo, 1, 1);
            this.table.Controls.Add(this.lbCount, 0, 2);
            this.table.Controls.Add(this.numCount, 1, 2);
            this.table.Controls.Add(this.lbError, 0, 3);
            this.table.SetColumnSpan(this.lbError, 2);
            this.table.Dock = DockStyle.Fill;
            this.table.Name = "table";
            resources.ApplyResources(this.table, "table");
            //
            // lbType
            //
            this.lbType.Anchor = AnchorStyles.Left;
            this.lbType.AutoSize = true;
            this.lbType.Name = "lbType";
            resources.ApplyResources(this.lbType, "lbType");
            //
            // cbType
            //
            this.cbType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbType.Name = "cbType";
            resources.ApplyResources(this.cbType, "cbType");
            //
            // lbSerNo
            //
            this.lbSerNo.Anchor = AnchorStyles.Left;
            this.lbSerNo.AutoSize = true;
            this.lbSerNo.Name = "lbSerNo";
            resources.ApplyResources(this.lbSerNo, "lbSerNo");
            //
            // tbSerNo
            //
            this.tbSerNo.Name = "tbSerNo";
            resources.ApplyResources(this.tbSerNo, "tbSerNo");
            //
            // lbCount
            //
            this.lbCount.Anchor = AnchorStyles.Left;
            this.lbCount.AutoSize = true;
            this.lbCount.Name = "lbCount";
            resources.ApplyResources(this.lbCount, "lbCount");
            //
            // numCount
            //
            // CreateLoggers numbers from 100 to 65530 at most.
            this.numCount.Minimum = 1;
            this.numCount.Maximum = 65431;
            this.numCount.Name = "numCount";
            resources.ApplyResources(this.numCount, "numCount");
            //
            // lbError
            //
            this.lbError.AutoSize = true;
            this.lbError.ForeColor = Color.Red;
            this.lbError.Name = "lbError";
            resources.ApplyResources(this.lbError, "lbError");
            //
            // NewLoggerWz
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewLoggerWz";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((ISupportInitialize)this.numCount).EndInit();
            this.table.ResumeLayout(false);
            this.table.PerformLayout();
            this.page.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Members

        private NewProjectWz.Page page;
        private TableLayoutPanel table;
        private Label lbType;
        private ComboBox cbType;
        private Label lbSerNo;
        private TextBox tbSerNo;
        private Label lbCount;
        private NumericUpDown numCount;
        private Label lbError;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        #endregion
    }
}
