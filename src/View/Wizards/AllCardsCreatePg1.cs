/*
 * Lets the user check which of the project's loggers to process, choose whether to prepare an
 * upload, and choose whether to copy results into a local archive folder. The flag set err tracks
 * two blocking conditions: no logger checked, and an archive that is switched on without an
 * existing folder. Next is enabled only while err is empty. Archive choices go into the shared
 * store as soon as a valid folder is confirmed. The checked loggers and the upload choice are
 * copied into the store when the page closes, for the next page to read.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Security.Permissions;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.Properties;
using DE.Velmerix.UniConf.Gui.View.Components;
using DE.Velmerix.UniConf.GuiBase;
using DE.Velmerix.UniConf.GuiBase.Wizard.Controls;

namespace DE.Velmerix.UniConf.Gui.View.Wizards
{
	/// <summary>
	/// Page one of Wizard AllCardsCreate.
	/// Select logger
	/// </summary>
	public class AllCardsCreatePg1 : WizardBannerPage
	{
		/// <summary>
		/// Calling both handlers with null arguments makes err match the starting controls. The
		/// archive is off, so Dest is cleared and the store's archive fields are reset. The list is
		/// still empty, so NoLog is set and Next starts disabled.
		/// </summary>
		internal AllCardsCreatePg1(AllCardsCreateWz.CardsCreateCollection store)
		{
			this.store = store;
			InitializeComponent();
			cbPrepFTP.Checked = true;
			err = fErr.None;
			cbArchive_CheckedChanged(null, null);
			list_ItemCheck(null, null);
		}

		#region Properties

		public ProjectCtrl Project
		{
			get { return project; }
			set
			{
				project = value;
				// A missing default transport config yields null, and the comparison with true
				// turns that into false. This overwrites the checked state set in the constructor.
				bool uploadOnline = project.TConfigs.DefaultTransportConfig?.UseAnyNetwork == true;
				cbPrepFTP.Checked = uploadOnline;
			}
		}
		#endregion


		#region Event Handling
		protected override void OnClosing(EventArgs e)
		{
			base.OnClosing(e);
			// Store selection
			store.Loggers.RemoveAll(x => true);
			foreach (object item in list.CheckedItems) {
				ListDataLogger lit = item as ListDataLogger;
				if (lit != null) {
					store.Loggers.Add(lit.Logger);
				}
			}
			store.UpdateFtp = cbPrepFTP.Checked;
			Console.WriteLine("Page 1 - OnClosing");
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			list.Sorted = true;
			foreach (DataLoggerCtrl logger in Project.Loggers)
				list.Items.Add(new ListDataLogger(logger), true);
			Console.WriteLine("Page 1 - OnLoad");
		}
		#endregion


		#region Event Handling


		private void btDeselect_Click(object sender, EventArgs e)
		{
			SelectUnselectAll(false);
		}

		private void btSelAll_Click(object sender, EventArgs e)
		{
			SelectUnselectAll(true);
		}

		/// <summary>
		/// SetItemChecked raises ItemCheck for each item, so NoLog is updated as a side effect.
		/// </summary>
		private void SelectUnselectAll(bool select)
		{
			for (int i = 0; i < list.Items.Count; i++)
				list.SetItemChecked(i, select);
		}

		private void cbArchive_CheckedChanged(object sender, EventArgs e)
		{
			bool isOn = cbArchive.Checked;
			tbArchive.Enabled = isOn;
			btArchive.Enabled = isOn;
			// Dest is raised first, and CheckDstDirectory clears it only if the saved repository
			// path exists.
			if (isOn) {
				// check on save to local archive
				err |= fErr.Dest;
				tbArchive.Text = Settings.Default.LocalRepository;
				CheckDstDirectory();
			} else {
				// no save to local archive
				tbArchive.Text = string.Empty;
				err &= ~fErr.Dest;
				store.UpdateArchive = false;
				store.LocalArchive = string.Empty;
			}
			SetButton();
		}

		[UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
		protected override bool ProcessDialogKey(Keys keyData)
		{
			// While the path box has focus, Escape and Enter bypass the base dialog-key handling
			// and stay with the text box.
			if (inPath) {
				switch (keyData) {
					case Keys.Escape:
					case Keys.Enter:
						return false;
				}
			}
			return base.ProcessDialogKey(keyData);
		}

		private void tbArchive_Enter(object sender, EventArgs e)
		{
			inPath = true;
		}

		private void tbArchive_Leave(object sender, EventArgs e)
		{
			inPath = false;
			// A typed path is validated only when focus leaves the box.
			CheckDstDirectory();
		}

		private void btArchive_Click(object sender, EventArgs e)
		{
			DSelectFolder dlg = new DSelectFolder();
			dlg.SelectedPath = tbArchive.Text;
			// Dialog
			if (dlg.ShowDialog() == DialogResult.OK) {
				tbArchive.Text = dlg.SelectedPath;
			}
			// After Cancel the text is unchanged, but it is still rechecked.
			CheckDstDirectory();
		}
		#endregion


		#region Implementation

		private void CheckDstDirectory()
		{
			// Dst-Dir is not empty and exists
			string path = tbArchive.Text;
			// A valid path is saved to settings and to the store at once. An invalid path only
			// sets Dest, and earlier store values stay as they were.
			if (!string.IsNullOrEmpty(path) && Directory.Exists(path)) {
				err &= ~fErr.Dest;
				// change settings
				Settings.Default.LocalRepository = path;
				Settings.Default.Save();
				store.LocalArchive = path;
				store.UpdateArchive = true;
			} else {
				err |= fErr.Dest;
			}
			// Set button state
			SetButton();
		}

		private void SetButton()
		{
			// configure button
			PageSettings.NextButtonSettings.Enabled = err == fErr.None;

			// Raising this event lets the wizard apply the changed Next button state.
			OnUpdateWizardSettingsRequired(new EventArgs());
		}
		#endregion

		#region Key Processing

		private void list_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// ItemCheck fires before the state changes, so CheckedItems still shows the old count.
			// For example, with one item checked and it being unchecked, cnt goes from 1 to 0 and
			// NoLog is set. With a null e, the count is used as it stands.
			int cnt = list.CheckedItems.Count;
			if (e != null && e.CurrentValue != e.NewValue) {
				if (e.CurrentValue == CheckState.Checked) {
					cnt--;
				}
				if (e.NewValue == CheckState.Checked) {
					cnt++;
				}
			}
			if (cnt != 0) {
				err &= ~fErr.NoLog;
			} else {
				err |= fErr.NoLog;
			}
			// configure button
			SetButton();
		}
		#endregion

		#region Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(AllCardsCreatePg1));
			this.list = new CheckedListBox();
			this.btSelAll = new Button();
			this.btDeselect = new Button();
			this.cbPrepFTP = new CheckBox();
			this.cbArchive = new CheckBox();
			this.tbArchive = new TextBox();
			this.btArchive = new Button();
			this.Contents.SuspendLayout();
			this.SuspendLayout();
			// 
			// Contents
			// 
			this.Contents.Controls.Add(this.btArchive);
			this.Contents.Controls.Add(this.tbArchive);
			this.Contents.Controls.Add(this.cbArchive);
			this.Contents.Controls.Add(this.cbPrepFTP);
			this.Contents.Controls.Add(this.btDeselect);
			this.Contents.Controls.Add(this.btSelAll);
			this.Contents.Controls.Add(this.list);
			// 
			// list
			// 
			this.list.CheckOnClick = true;
			this.list.FormattingEnabled = true;
			resources.ApplyResources(this.list, "list");
			this.list.Name = "list";
			this.list.TabStop = false;
			this.list.ItemCheck += new ItemCheckEventHandler(this.list_ItemCheck);
			// 
			// btSelAll
			// 
			resources.ApplyResources(this.btSelAll, "btSelAll");
			this.btSelAll.Name = "btSelAll";
			this.btSelAll.UseVisualStyleBackColor = true;
			this.btSelAll.Click += new EventHandler(this.btSelAll_Click);
			// 
			// btDeselect
			// 
			resources.ApplyResources(this.btDeselect, "btDeselect");
			this.btDeselect.Name = "btDeselect";
			this.btDeselect.UseVisualStyleBackColor = true;
			this.btDeselect.Click += new EventHandler(this.btDeselect_Click);
			// 
			// cbPrepFTP
			// 
			resources.ApplyResources(this.cbPrepFTP, "cbPrepFTP");
			this.cbPrepFTP.Name = "cbPrepFTP";
			this.cbPrepFTP.UseVisualStyleBackColor = true;
			// 
			// cbArchive
			// 
			resources.ApplyResources(this.cbArchive, "cbArchive");
			this.cbArchive.Name = "cbArchive";
			this.cbArchive.UseVisualStyleBackColor = true;
			this.cbArchive.CheckedChanged += new EventHandler(this.cbArchive_CheckedChanged);
			// 
			// tbArchive
			// 
			this.tbArchive.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			this.tbArchive.AutoCompleteSource = AutoCompleteSource.FileSystemDirectories;
			resources.ApplyResources(this.tbArchive, "tbArchive");
			this.tbArchive.Name = "tbArchive";
			this.tbArchive.Leave += new EventHandler(this.tbArchive_Leave);
			this.tbArchive.Enter += new EventHandler(this.tbArchive_Enter);
			// 
			// btArchive
			// 
			resources.ApplyResources(this.btArchive, "btArchive");
			this.btArchive.Name = "btArchive";
			this.btArchive.UseVisualStyleBackColor = true;
			this.btArchive.Click += new EventHandler(this.btArchive_Click);
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Name = "AllCardsCreatePg1";
			this.NavigationSettings.CancelPageKey = "";
			this.NavigationSettings.CustomPageKey = "";
			this.NavigationSettings.HelpPageKey = "";
			this.NavigationSettings.NextPageKey = "";
			this.NavigationSettings.PreviousPageKey = "";
			this.PageSettings.BackButtonSettings.Enabled = false;
			this.PageSettings.BackButtonSettings.Text = eWizardButton.back;
			this.PageSettings.BackButtonSettings.Visible = false;
			this.PageSettings.CancelButtonSettings.Text = eWizardButton.cancel;
			this.PageSettings.CustomButtonSettings.Enabled = false;
			this.PageSettings.CustomButtonSettings.Text = eWizardButton.custom;
			this.PageSettings.CustomButtonSettings.Visible = false;
			this.PageSettings.HelpButtonSettings.Text = eWizardButton.help;
			this.Contents.ResumeLayout(false);
			this.Contents.PerformLayout();
			this.ResumeLayout(false);
		}


		#endregion

		#region Members

		/// <summary>
		/// Wraps a logger so the list shows its Name and page one can return the logger itself.
		/// </summary>
		public class ListDataLogger : IComparable
		{
			public ListDataLogger(DataLoggerCtrl lg)
			{
				logger = lg;
			}

			public DataLoggerCtrl Logger
			{
				get { return logger; }
			}

			public override string ToString()
			{
				return logger.Name;
			}

			#region Implementation of IComparable

			public int CompareTo(object obj)
			{
				// Another wrapper is unwrapped to its logger; any other object is passed to the
				// logger's CompareTo unchanged.
				return logger.CompareTo((obj as ListDataLogger)?.logger ?? obj);
			}

			#endregion

			#region Members

			private DataLoggerCtrl logger;
			#endregion
		}
		#endregion

		[Flags]
		private enum fErr
		{
			None = 0,
			Dest = 0x1,
			NoLog = 0x2,
			Full = Dest | NoLog,
		}

		#region Members

		private AllCardsCreateWz.CardsCreateCollection store;
		/// <summary>
		/// Das Kontrollprojekt
		/// </summary>
		private ProjectCtrl project;
		/// <summary>
		/// True while the archive path box has focus.
		/// </summary>
		private bool inPath;
		/// <summary>
		/// Combination of fErr bits; None means Next may be enabled.
		/// </summary>
		private fErr err;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;
		private CheckedListBox list;
		private Button btSelAll;
		private Button btDeselect;
		private CheckBox cbPrepFTP;
		private CheckBox cbArchive;
		private TextBox tbArchive;
		private Button btArchive;
		#endregion

		#endregion
	}
}
