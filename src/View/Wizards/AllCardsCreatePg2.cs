/*
 * Runs the batch for the loggers that page one stored. For each one, it prompts for a new card and
 * writes the logger's measure and transport configuration to the selected drive on a
 * BackgroundWorker. A modal wait dialog blocks until the finished flag is set. If the store asks
 * for it, a configuration file is then built in a temp path, copied into the local archive and/or
 * uploaded. The batch stops on Abort or on an archive or upload error, and the temp files are
 * deleted after each logger. The Start button is enabled only while the card drive check passes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Base.Storage;
using DE.Velmerix.UniConf.Base.Storage.Implementation;
using DE.Velmerix.UniConf.Base.Storage.Implementation.LoggerConfig;

using DE.Velmerix.UniConf.Gui.Controller;
using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.Properties;
using DE.Velmerix.UniConf.Gui.View.Components;
using DE.Velmerix.UniConf.GuiBase;
using DE.Velmerix.UniConf.GuiBase.Controls;
using DE.Velmerix.UniConf.GuiBase.TaskDialog;
using DE.Velmerix.UniConf.GuiBase.Utils;
using DE.Velmerix.UniConf.GuiBase.Wizard.Controls;

namespace DE.Velmerix.UniConf.Gui.View.Wizards
{
	/// <summary>
	/// Page Two of Wizard AllCardsCreate.
	/// Batch creation of cards
	/// </summary>
	public class AllCardsCreatePg2 : WizardBannerPage
	{
		internal AllCardsCreatePg2(AllCardsCreateWz.CardsCreateCollection store)
		{
			this.store = store;
			InitializeComponent();
			// Runs the drive check once so err and the Start button reflect the drive at creation.
			cfcSelectDrive_MediaChanged(null, null);
		}

		#region Properties

		public ProjectCtrl Project { get; set; }
		#endregion


		#region Event Handling

		protected override void OnOpening(EventArgs e)
		{
			base.OnOpening(e);
			// get selected loggers
			list.Items.Clear();
			// The list is rebuilt on each opening, unsorted, so it keeps the order of
			// store.Loggers.
			list.Sorted = false;
			foreach (DataLoggerCtrl logger in store.Loggers)
				list.Items.Add(logger);
		}

		private void BackgroundWork_DoWork(object sender, DoWorkEventArgs e)
		{
			// Runs on the worker thread. A null return from an export means success, so the
			// transport export runs only after the measure export succeeded. Any exception, or an
			// argument that is not a logger, leaves exportOk false.
			if (e.Argument is DataLoggerCtrl logger) {
				try {
					exportOk = logger.ExportMeasureConfiguration(cardUri) == null;
					if (exportOk) {
						exportOk = logger.ExportTransportConfiguration(cardUri) == null;
					}
				} catch {
					exportOk = false;
				}
			} else {
				exportOk = false;
			}
		}

		private void BackgroundWork_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// The wait dialog's Finished callback returns this flag, which lets the dialog close.
			finished = true;
		}

		private void ButtonStart_Click(object sender, EventArgs e)
		{
			// With no loggers there is nothing to write, so the hourglass and the loop are
			// skipped.
			if (list.Items.Count == 0) {
				return; // avoid starting on no data
			}
			HourGlass hourglass = new HourGlass();
			// Read by the worker; it is fixed for the whole batch.
			cardUri = cfcSelectDrive.ContainerPath;
			// do for all loggers	
			for (int i = 0; i < list.Items.Count; ++i) {
				// Selecting the row shows which logger is being processed.
				list.SelectedIndex = i;
				DataLoggerCtrl logger = (DataLoggerCtrl)list.Items[i];
				// write configurations
				DialogResult res = DialogResult.OK;
				do {
					// Retry repeats the same card, Abort ends the batch, and any other result goes
					// on to the archive and upload steps.
					res = CreateOneCard(logger);
				} while (res == DialogResult.Retry);
				if (res == DialogResult.Abort) {
					break;
				}
				// create dataset to local archive
				if (store.UpdateArchive || store.UpdateFtp) {
					// create dataset
					IDataLogger target = (IDataLogger)logger.Model;
					// The creator also produces a companion file with the suffix "_meta", which is
					// copied and uploaded below and deleted in the finally block.
					string tempFilePath = Path.Combine(Program.Settings.TempPath, Path.GetRandomFileName());

					Rec09Creator creator = new Rec09Creator();
					try {
						if (creator.CanHandle(target)) {
							string tempFileName = @"velmerix.file:///" + tempFilePath;
							creator.WriteConfiguration(tempFileName);
							// Update Local Archive
							if (store.UpdateArchive) {
								try {
									// IsUniCan3 loggers use ConfGuid3, others ConfGuid,
									// upper-cased. A GUID "ab12" gives "CFG_AB12.VELMERIX" and
									// "DNV_AB12.VELMERIX", and existing files are overwritten.
									string confHash = (logger.IsUniCan3  ? logger.EffectiveConfig.ConfGuid3.ToUpperInvariant() : logger.EffectiveConfig.ConfGuid.ToUpperInvariant()) + ".VELMERIX";
									string cfgDest = Path.Combine(store.LocalArchive, "CFG_" + confHash);
									File.Copy(tempFilePath, cfgDest, true);
									string dnvDest = Path.Combine(store.LocalArchive, "DNV_" + confHash);
									File.Copy(tempFilePath + "_meta", dnvDest, true);
								} catch {
									TskDialog.MessageBox(this, ApplicationResources.ApplicationName, tList[4], "", eTaskDialogButtons.OK, eSysIcons.Error);
									// This break leaves the logger loop; the finally block still
									// removes the temp files.
									break;
								}
							}
							// Prepare Upload
							if (store.UpdateFtp) {
								bool uploaded = false;
								// A null return means an upload path was found. Otherwise uploaded
								// stays false and the error message ends the batch.
								if (Project.FindUploadPath(logger, true, out Uri uriRemote) == null) {
									try {
										using (IStorageAccessor acc = StorageAccessor.CreateStorageAccessor(uriRemote)) {
											// Success depends on Prepare; an exception while
											// writing resets it to false.
											uploaded = acc.Prepare(target);
											using (Stream content = new FileStream(tempFilePath, FileMode.Open)) {
												acc.WriteRepository(content, ConfigurationType.Configuration, logger.IsUniCan3 ? logger.EffectiveConfig.ConfGuid3 : logger.EffectiveConfig.ConfGuid);
											}
											if (Program.Settings.Protocols.UploadMetainfo) {
												using (Stream content = new FileStream(tempFilePath + "_meta", FileMode.Open)) {
													acc.WriteRepository(content, ConfigurationType.QuickConfig, logger.IsUniCan3 ? logger.EffectiveConfig.ConfGuid3 : logger.EffectiveConfig.ConfGuid);
												}
											}
										}
									} catch {
										uploaded = false;
									}
								}
								if (!uploaded) {
									TskDialog.MessageBox(this, ApplicationResources.ApplicationName, tList[3], "", eTaskDialogButtons.OK, eSysIcons.Error);
									break;
								} else {
									TskDialog.MessageBox(this, ApplicationResources.ApplicationName, tList[5], "", eTaskDialogButtons.OK, eSysIcons.Information);
								}
							}
						} else {
							// If the creator cannot handle the logger, the error is only logged
							// and the batch continues.
							Project.Control.Log(CtrlLogLevel.Error, "Keine Ausgabe der Konfiguration möglich.");
						}

					} catch {
						// Unexpected errors show a message, but the loop goes on with the next
						// logger.
						TskDialog.MessageBox(this, ApplicationResources.ApplicationName, tList[6], "", eTaskDialogButtons.OK, eSysIcons.Error);
					} finally {
						// The temporary files go also when a failure ends the batch.
						foreach (string file in new[] { tempFilePath, tempFilePath + "_meta" }) {
							if (File.Exists(file)) {
								File.Delete(file);
							}
						}
						creator.Dispose();
					}
				}
			}
			list.SelectedIndex = -1;
			hourglass.Dispose();
		}

		private void cfcSelectDrive_MediaChanged(object sender, EventArgs e)
		{
			CheckDataContents(cfcSelectDrive.ContainerPath);
			SetButton();
		}

		#endregion


		#region Implementation

		/// <summary>
		/// Selecting the drive and reading these two properties serve as a probe. Drive is cleared
		/// only if all of them succeed; any exception, including an unparsable path, sets it.
		/// </summary>
		private void CheckDataContents(string target)
		{
			try {
				using (LocalCardDrive lcd = new LocalCardDrive()) {
					lcd.Select(new Uri(target));
					_ = lcd.LoggerSerNoCorr;
					_ = lcd.Used;
					err &= ~ErrorFlags.Drive;
				}
			} catch {
				err |= ErrorFlags.Drive;
			}
		}

		/// <summary>
		/// A declined prompt returns Abort. Otherwise a new worker is started for each card and is
		/// disposed after the wait dialog closes. Success returns OK. On failure, Yes maps to
		/// Retry, No maps to Ignore, and any other answer maps to Abort.
		/// </summary>
		private DialogResult CreateOneCard(DataLoggerCtrl logger)
		{
			DialogResult res = DialogResult.Abort;
			string msg = string.Format(tList[0], logger.Name);   // "Insert new card and start write for {0} !",
			if (TskDialog.MessageBox(this, ApplicationResources.ApplicationName, msg, "", eTaskDialogButtons.OKCancel, eTaskDialogDefButton.Button2, eSysIcons.Error) != DialogResult.OK) {
				return res;
			}

			// write configurations
			finished = false;
			exportOk = false;
			backgroundWork = new BackgroundWorker();
			backgroundWork.DoWork += new DoWorkEventHandler(this.BackgroundWork_DoWork);
			backgroundWork.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWork_RunWorkerCompleted);
			backgroundWork.RunWorkerAsync(logger);
			// PreventCancel keeps the user from closing the dialog before the worker sets
			// finished.
			DActionWait dlg = new DActionWait {
				PreventCancel = true,
				Finished = () => { return finished; }
			};
			dlg.ShowDialog();
			dlg.Dispose();
			backgroundWork.RunWorkerCompleted -= BackgroundWork_RunWorkerCompleted;
			backgroundWork.DoWork -= BackgroundWork_DoWork;
			backgroundWork.Dispose();
			backgroundWork = null;
			res = DialogResult.OK;
			if (exportOk) {
				TskDialog.MessageBox(this, ApplicationResources.ApplicationName, tList[1], "", eTaskDialogButtons.OK, eSysIcons.Information);	// "Card OK",
			} else {
				res = TskDialog.MessageBox(this, ApplicationResources.ApplicationName, tList[2], "", eTaskDialogButtons.RetryCancel, eSysIcons.Error);	// "Error creating card",
				if (res == DialogResult.Yes) {
					res = DialogResult.Retry;
				} else if (res == DialogResult.No) {
					res = DialogResult.Ignore;
				} else {
					res = DialogResult.Abort;
				}
			}
			return res;
		}

		private void SetButton()
		{
			// Start is enabled and highlighted only with no error flags; otherwise it reverts to
			// the default control colour.
			if (err == ErrorFlags.None) {
				btStart.BackColor = System.Drawing.Color.Coral;
				btStart.Enabled = true;
			} else {
				btStart.Enabled = false;
				btStart.BackColor = System.Drawing.SystemColors.Control;
			}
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
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(AllCardsCreatePg2));
			this.list = new ListBox();
			this.btStart = new Button();
			this.tList = new TextList(this.components);
			this.cfcSelectDrive = new CfcSelectDriveEx();
			this.Contents.SuspendLayout();
			this.SuspendLayout();
			// 
			// Contents
			// 
			resources.ApplyResources(this.Contents, "Contents");
			this.Contents.Controls.Add(this.btStart);
			this.Contents.Controls.Add(this.list);
			this.Contents.Controls.Add(this.cfcSelectDrive);
			// 
			// list
			// 
			resources.ApplyResources(this.list, "list");
			this.list.FormattingEnabled = true;
			this.list.Name = "list";
			// 
			// btStart
			// 
			resources.ApplyResources(this.btStart, "btStart");
			this.btStart.Name = "btStart";
			this.btStart.UseVisualStyleBackColor = true;
			this.btStart.Click += new EventHandler(this.ButtonStart_Click);
			// 
			// tList
			// 
			resources.ApplyResources(this.tList, "tList");
			//
			// cfcSelectDrive
			//
			resources.ApplyResources(this.cfcSelectDrive, "cfcSelectDrive");
			this.cfcSelectDrive.IgnoreChanges = false;
			this.cfcSelectDrive.Name = "cfcSelectDrive";
			this.cfcSelectDrive.MediaChanged += new System.EventHandler<System.EventArgs>(this.cfcSelectDrive_MediaChanged);
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Name = "AllCardsCreatePg2";
			this.NavigationSettings.CancelPageKey = "";
			this.NavigationSettings.CustomPageKey = "";
			this.NavigationSettings.HelpPageKey = "";
			this.NavigationSettings.NextPageKey = "";
			this.NavigationSettings.PreviousPageKey = "";
			this.PageSettings.BackButtonSettings.Text = eWizardButton.back;
			this.PageSettings.CancelButtonSettings.Enabled = false;
			this.PageSettings.CancelButtonSettings.Text = eWizardButton.cancel;
			this.PageSettings.CancelButtonSettings.Visible = false;
			this.PageSettings.CustomButtonSettings.Enabled = false;
			this.PageSettings.CustomButtonSettings.Text = eWizardButton.custom;
			this.PageSettings.CustomButtonSettings.Visible = false;
			this.PageSettings.HelpButtonSettings.Text = eWizardButton.help;
			this.PageSettings.NextButtonSettings.Text = eWizardButton.next;
			this.Contents.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private ListBox list;
		private Button btStart;

		#endregion
		#endregion

		#region Error Processing

		[Flags]
		private enum ErrorFlags
		{
			None = 0x00,
			Drive = 0x01,
			Full = Drive,
		}
		#endregion

		#region Members

		private BackgroundWorker backgroundWork;
		private string cardUri;
		private ErrorFlags err;
		/// <summary>
		/// Written by the worker and read on the UI thread after the wait dialog returns; each card
		/// resets it to false first.
		/// </summary>
		private bool exportOk;
		private bool finished;
		private AllCardsCreateWz.CardsCreateCollection store;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;
		private CfcSelectDriveEx cfcSelectDrive;
		private TextList tList;
		#endregion
	}
}
