namespace DE.Velmerix.UniConf.Gui.Controller.Transport
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.Resources;

	using Base.Basics;
	using Base.Model;
	using Base.Model.DataLogger;
	using Base.Storage;
	using Base.Storage.Implementation;

	using Components.Encryption;
	using Constants;

	using GuiBase.Attributes;

	using Proj;


	/// <summary>
	/// TransportConfigEventArgs extends the <see cref="CtrlEventArgs"/> by the TransportConfigurationCtrl which owns the event.
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Is meant to be like that by the UniConf-Team.")]
	public class TransportConfigEventArgs : CtrlEventArgs
	{
		/// <summary>
		/// Initializes a new instance of the TransportConfigEventArgs class.
		/// </summary>
		/// <param name="sender">The Sender of the event.</param>
		/// <param name="e">The EventKind of the event.</param>
		public TransportConfigEventArgs(TransportConfigCtrl sender, EventKind e)
			: base(e)
		{
			this.Sender = sender;
		}

		/// <summary>
		/// Gets the TransportConfigCtrl this event belongs to.
		/// </summary>
		public TransportConfigCtrl Sender { get; private set; }
	}

	/// <summary>
	/// Container for transport config controls
	///
	/// Allows access to the configured transport configs.
	/// Differentiation between single config and multiple configs
	///
	/// Transfer of DataLogger configurations between projects
	///
	/// Notifies about changes in transport configurations.
	/// </summary>
	[Serializable]
	public class TransportConfigsCtrl : Ctrl
	{
		/// <summary>
		/// One manager shared by all instances; exposed through Res so the SSL control can load its
		/// host-name error texts.
		/// </summary>
		private static ResourceManager res = new ResourceManager(typeof(TransportConfigsCtrl));

		private readonly Project project;

		private List<TransportConfigCtrl> transportConfigs;

		/// <summary>
		/// Initializes a new instance of the TransportConfigsCtrl class.
		/// </summary>
		/// <param name="parent">The Ctrl which is the parent of the <c>TransportConfigsCtrl</c>.</param>
		/// <param name="project">The project whose transport configurations are managed.</param>
		public TransportConfigsCtrl(ProjectCtrl parent, Project project)
			: base(parent)
		{
			// Model and the typed project field point at the same project; later edits go through
			// the typed field.
			this.Model = this.project = project;

			this.transportConfigs = new List<TransportConfigCtrl>();

			foreach (TransportConfiguration cfg in project.TransportConfigurations)
			{
				TransportConfigCtrl tc = this.CreateTransportConfigCtrl(cfg);
				this.transportConfigs.Add(tc);
				// Every child is subscribed to HandleChildrensEvents so that a SiblingsChange
				// raised by one child reaches the others.
				tc.TConfigChanged += new EventHandler<TransportConfigEventArgs>(this.HandleChildrensEvents);
			}
		}

		/// <summary>
		/// SSL configurations get the SSL control, which adds a negotiation server and host/port
		/// validation; everything else gets the plain control.
		/// </summary>
		private TransportConfigCtrl CreateTransportConfigCtrl(DE.Velmerix.UniConf.Base.Model.TransportConfiguration tc)
		{
			TransportConfigCtrl tcc;
			if (tc is DE.Velmerix.UniConf.Base.Model.SslTransportConfiguration)
			{
				tcc = new TransportConfigSslCtrl(this, tc as DE.Velmerix.UniConf.Base.Model.SslTransportConfiguration);
			}
			else
			{
				tcc = new TransportConfigCtrl(this, tc);
			}

			return tcc;
		}

		/// <summary>
		/// The event is issued when transport configurations are changed.
		/// </summary>
		public event EventHandler<TransportConfigsEventArgs> TConfigsChanged;

		/// <summary>
		/// Gets a public access to the own ResourceManager
		/// </summary>
		public static ResourceManager Res
		{
			get { return res; }
		}

		#region List View Support

		/// <summary>
		/// Gets an IEnumerable over all transport configs.
		/// </summary>
		public System.Collections.Generic.IEnumerable<TransportConfigCtrl> TransportConfigs
		{
			get
			{
				foreach (TransportConfigCtrl tcfg in this.transportConfigs)
				{
					yield return tcfg;
				}
			}
		}

		/// <summary>
		/// Gets the default transport config. null if no default is set.
		/// </summary>
		public TransportConfigCtrl DefaultTransportConfig
		{
			get
			{
				// With no active configuration in the project there is no default, even if a child
				// would report IsDefault.
				if (this.project.ActiveTransportConfiguration == null)
				{
					return null;
				}

				if (this.transportConfigs.Count == 0)
				{
					return null;
				}

				foreach (TransportConfigCtrl tc in this.transportConfigs)
				{
					if (tc.IsDefault)
					{
						return tc;
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Gets the TransportConfigs formatted as a datatabel for data stuff (combobox usw.)
		/// </summary>
		public System.Data.DataTable TransportConfigsTable
		{
			get
			{
				DataTable table = new DataTable
				{
					Locale = CultureInfo.InvariantCulture
				};

				// The "Value" column holds the control itself and "Display" its name, so a bound
				// combo box shows names and returns controls.
				table.Columns.Add(new DataColumn("Value", typeof(TransportConfigCtrl)));
				table.Columns.Add(new DataColumn("Display", typeof(string)));

				foreach (TransportConfigCtrl tc in this.TransportConfigs)
				{
					table.Rows.Add(new object[] { tc, tc.Name });
				}

				return table;
			}
		}
		#endregion // List View Support

		#region GUI actions Create, Import, export and Remove

		/// <summary>
		/// Creates a new transport configuration with a given name or a standard name, if the name is null.
		/// </summary>
		/// <param name="name">The name of the new TransportConfiguration .</param>
		/// <param name="projectType">The project type is required to create a proper <see cref="TransportConfigCtrl"/>.</param>
		/// <returns>A new <see cref="TransportConfigCtrl"/>.</returns>
		public TransportConfigCtrl CreateTConfig(string name, eProjectType projectType)
		{
			TransportConfigCtrl tcc = null;
			try
			{
				// The defaults are chosen from the first data logger only; an empty DataLogger
				// list throws here and the catch below returns null.
				IDataLogger logger = this.project.DataLogger[0];
				TransportConfiguration cfg = PrepareTransportConfig(projectType, logger);

				if (name == null)
				{
					// A null name falls back to the description of the project type, taken from
					// column 1 of the enum's description table.
					name = (string)EnumDescriptionConverter.GetEnumAsDataTable(typeof(eProjectType)).Rows.Find(projectType)[1];
				}

				// GetNewName makes the name unique against the existing controls, so a repeated
				// call never yields a duplicate name.
				string newName = GetNewName(name, this.transportConfigs);
				cfg.Name = newName;
				this.project.AddTransportConfiguration(cfg);
				tcc = CreateTransportConfigCtrl(cfg);
				this.transportConfigs.Add(tcc);
				tcc.TConfigChanged += new EventHandler<TransportConfigEventArgs>(this.HandleChildrensEvents);
			}
			catch
			{
				tcc = null;
			}

			// The change event fires even when creation failed.
			this.OnTConfigsChanged(EventKind.ParentChange);
			return tcc;
		}

		/// <summary>
		/// Imports a transport configuration out of a file into the project
		/// </summary>
		/// <param name="path">Path to the file.</param>
		/// <returns>The new <see cref="TransportConfigCtrl"/>, or null if the import failed.</returns>
		public TransportConfigCtrl AddTConfig(string path)
		{
			TransportConfigCtrl tcc = null;
			try
			{
				// The file extension decides whether the file is read as compressed and/or
				// encrypted.
				LoadSaveHelper.GetCompressEnc(path, Gui.Properties.ApplicationResources.DropImportTransportExt, out var comp, out var enc);
				var uri = new Uri(path).ToString();
				string pw = null;
				IProjectStorage storage = null;
				// An encrypted file is only opened if the user supplies a password; on cancel,
				// storage stays null and nothing is imported.
				if (!enc || Control.AskForPasswort(false, out pw))
				{
					using (LoadFromProtectedStream stream = new LoadFromProtectedStream(Control.ProjEncrStrength, path, pw, comp))
					{
						storage = StorageFactory<IProjectStorage>.GetStorage(stream, uri);
					}
				}

				Project p = storage?.Load();
				// Only a file holding exactly one transport configuration is imported; zero or
				// several leave the result null.
				if (p?.TransportConfigurations.Count == 1)
				{
					TransportConfiguration cfg = p.TransportConfigurations[0];
					// A fresh Uuid keeps the import from clashing with the configuration it was
					// exported from.
					cfg.Uuid = Guid.NewGuid();
					// Id has a non-public setter, so it is reset to 0 through reflection before
					// the project takes ownership of the configuration.
					typeof(TransportConfiguration).GetProperty("Id", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).GetSetMethod(true).Invoke(cfg, new object[] { (uint)0 });
					this.project.AddTransportConfiguration(cfg);
					tcc = CreateTransportConfigCtrl(cfg);
					this.transportConfigs.Add(tcc);
					tcc.TConfigChanged += new EventHandler<TransportConfigEventArgs>(this.HandleChildrensEvents);
					this.OnTConfigsChanged(EventKind.ParentChange);
				}
			}
			catch
			{
			}

			return tcc;
		}

		/// <summary>
		/// Deletes a TransportConfiguration from the project
		/// </summary>
		/// <param name="tcC">The <see cref="TransportConfigCtrl"/> to be deleted.</param>
		/// <returns>True if succeeded.</returns>
		public bool DeleteTConfig(TransportConfigCtrl tcC)
		{
			// A configuration still selected by any data logger is never deleted; false is
			// returned and the project is unchanged.
			foreach (DataLoggerCtrl dl in ((ProjectCtrl)this.Parent).Loggers)
			{
				if (dl.CurrentTConfig == tcC)
				{
					return false;
				}
			}

			TransportConfiguration cfg = tcC.Model as TransportConfiguration;
			if (cfg != null && this.project.RemoveTransportConfiguration(cfg))
			{
				// The control is removed and disposed only after the project has dropped the
				// model, so both lists stay in step.
				this.transportConfigs.Remove(tcC);
				tcC.Dispose();

				this.OnTConfigsChanged(EventKind.ParentChange);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Gets a new unique name for a transport configuration.
		/// </summary>
		/// <returns>The unique name.</returns>
		public string GetNewTConfigName()
		{
			return Ctrl.GetNewName(res.GetString("NewName"), this.transportConfigs);
		}
		#endregion // GUI actions

		#region Depency

		/// <summary>
		/// Prepares a Transport Config.
		/// </summary>
		/// <param name="projectType">The project type.</param>
		/// <param name="logger">The data logger the configuration is meant for.</param>
		/// <returns>A transport configuration.</returns>
		internal static TransportConfiguration PrepareTransportConfig(eProjectType projectType, IDataLogger logger)
		{
			TransportConfiguration cfg;

			// An SslLogger gets an SSL configuration, which carries the extra negotiation server.
			if (typeof(SslLogger).IsInstanceOfType(logger))
			{
				cfg = new SslTransportConfiguration();
			}
			else
			{
				cfg = new TransportConfiguration();
			}

			cfg.Uuid = Guid.NewGuid();

			if (projectType == eProjectType.FleetNetwork)
			{
				// Fleet network defaults; times in these fields are plain counts as the model
				// defines them, e.g. DurationEnd 21600 with retries 3×120 and 3×300.
				cfg.StartUpTime = 0;
				cfg.Period = 0;
				cfg.Klemme15End = TC.Klemme15EndDef;
				cfg.DurationEnd = TC.DurationEndDef;
				cfg.ContinueEnd = true;
				cfg.FastRetryCount = TC.FastRetryCountDef;
				cfg.FastRetryTime = TC.FastRetryTimeDef;
				cfg.SlowRetryCount = TC.SlowRetryCountDef;
				cfg.SlowRetryTime = TC.SlowRetryTimeDef;
				cfg.FileSize = TC.FileSizeDef;
				cfg.GroupFilled = false;
				cfg.NetAvailable = false;
			}

			if (projectType == eProjectType.FleetNetwork)
			{
				cfg.HardwareInterface = TransportConfigCtrl.CreateBasicModem();
			}

			IStorageServer target;
			// The default project type gets a local FTP target with an empty login on port 21.
			if (projectType == default(eProjectType))
			{
				target = StorageFactory<IStorageServer>.GetStorage("ftp://127.0.0.1/LOGGER/");
				target.Password = string.Empty;
				target.Port = 21;
				target.UserName = string.Empty;
			}
			else
			{
				// SSL configurations get a placeholder HTTP data server on port 80 and an HTTPS
				// negotiation server on port 443.
				if (cfg is SslTransportConfiguration)
				{
					var sslCfg = cfg as SslTransportConfiguration;
					target = StorageFactory<IStorageServer>.GetStorage("http://data.server:80");
					sslCfg.Negotiation = StorageFactory<IStorageServer>.GetStorage("https://negotiation.server:443");
					sslCfg.Negotiation.Comment = string.Empty;
					sslCfg.Negotiation.Name = "Negotiation Server";
					sslCfg.Negotiation.IsEncrypted = false;
				}
				else
				{
					target = StorageFactory<IStorageServer>.GetStorage("ftp://127.0.0.1:21/LOGGER");
					target.UserName = "User";
					target.Password = "Pass";
				}
			}

			// These target settings apply to every branch above.
			target.IsEncrypted = false;
			target.Comment = string.Empty;
			target.Name = "Target";
			cfg.Target = target;
			return cfg;
		}

		/// <summary>
		/// Calls the TConfigsChanged event when one of the underlying data changes.
		/// </summary>
		/// <param name="e">The kind of change occured.</param>
		protected void OnTConfigsChanged(EventKind e)
		{
			this.SetModified();

			// The null check skips raising when nobody has subscribed; SetModified runs either
			// way.
			if (this.TConfigsChanged != null)
			{
				this.TConfigsChanged(this, new TransportConfigsEventArgs(e));
			}
		}

		/// <summary>
		/// Event-DST for Child-Controls events.
		/// </summary>
		/// <param name="sender">The object that invoked the event.</param>
		/// <param name="e">The event arguments.</param>
		protected void HandleChildrensEvents(object sender, TransportConfigEventArgs e)
		{
			switch (e.EventKind)
			{
				// ChildrenChange stays inside the child and is not passed on.
				case EventKind.ChildrenChange:
					break;

				case EventKind.SiblingsChange:
					// Forward change event to other child controls
					foreach (TransportConfigCtrl sibling in this.transportConfigs)
					{
						// The sender is skipped so a child never reacts to its own change.
						if (sibling != e.Sender)
						{
							// Siblings are told with LocalChange, which this handler ignores, so
							// forwarding cannot loop.
							sibling.OnTConfigChanged(EventKind.LocalChange);
						}
					}

					break;
			}
		}

		/// <summary>
		/// Looks for error checks the control controls.
		/// </summary>
		/// <param name="incidents">The notifications gets added to this control.</param>
		public override void CheckErrors(INotificationCollection incidents)
		{
			// Each child adds its own incidents to the shared collection; an empty list adds
			// nothing.
			foreach (TransportConfigCtrl tConfig in this.transportConfigs)
			{
				tConfig.CheckErrors(incidents);
			}
		}

		/// <summary>
		/// Disposes objects of this instance
		/// </summary>
		/// <param name="disposing">should managed resources be disposed</param>
		protected override void Dispose(bool disposing)
		{
		}
		#endregion // Dependent Methods
	}

	/// <summary>
	/// Defines an extended <c>EventArgs</c> for changes of the transport configurations.
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Is the strange but the best fit way to do it by the UniConf-Team.")]
	public class TransportConfigsEventArgs : CtrlEventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TransportConfigsEventArgs"/> class.  Creates the new instance and initializes
		/// the <c>Kind</c> member.
		/// </summary>
		/// <param name="e">Is the kind of change.</param>
		public TransportConfigsEventArgs(EventKind e)
			: base(e)
		{
		}
	}
}
