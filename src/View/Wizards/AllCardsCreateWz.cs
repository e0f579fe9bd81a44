using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using DE.Velmerix.UniConf.Gui.Controller.Proj;
using DE.Velmerix.UniConf.Gui.Properties;
using DE.Velmerix.UniConf.GuiBase.Wizard;

namespace DE.Velmerix.UniConf.Gui.View.Wizards
{
	/// <summary>
	/// Wizard to create the cards of several loggers.
	/// </summary>
	public class AllCardsCreateWz : WizardForm
	{
		public AllCardsCreateWz(ProjectCtrl project)
		{
			InitializeComponent();
			store = new CardsCreateCollection();
			// Both pages get the same store instance, which is how the selection reaches page two.
			page1 = new AllCardsCreatePg1(store);
			page1.Project = project;
			page2 = new AllCardsCreatePg2(store);
			page2.Project = project;
			Pages.Add("Page 1", page1);
			Pages.Add("Page 2", page2);
		}

		#region Windows Form Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// This method is required for Windows.Forms Designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// AllCardsCreateWz
			// 
			ComponentResourceManager resources = new ComponentResourceManager(typeof(AllCardsCreateWz));
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ControlBox = false;
			this.MinimizeBox = false;
			this.Name = "AllCardsCreateWz";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);

		}

		#endregion

		#region Members

		/// <summary>
		/// Shared state handed from page one to page two; page one fills it on closing and page two
		/// reads it when it opens and when writing.
		/// </summary>
		internal class CardsCreateCollection
		{
			public List<DataLoggerCtrl> Loggers
			{
				get { return loggers; }
			}

			public bool UpdateFtp;
			public bool UpdateArchive;
			public string LocalArchive;

			public CardsCreateCollection()
			{
				loggers = new List<DataLoggerCtrl>();
				UpdateFtp = false;
			}

			#region Members

			private List<DataLoggerCtrl> loggers;
			#endregion
		}

		private AllCardsCreatePg1 page1;
		private AllCardsCreatePg2 page2;
		private CardsCreateCollection store;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#endregion
	}
}
