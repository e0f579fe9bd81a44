namespace DE.Velmerix.UniConf.Gui.Controller.Transport
{
	using System;
	using System.Net;

	using Base.Basics;
	using Base.Model;
	using Base.Storage;
	using Base.Storage.Implementation;

	/// <summary>
	/// Provides access to, and notifications from SslTransportConfiguration elements.
	/// </summary>
	[Serializable]
	public class TransportConfigSslCtrl : TransportConfigCtrl
	{
		private readonly SslTransportConfiguration trConfig;

		/// <summary>
		/// Initializes a new instance of the TransportConfigSslCtrl class.
		/// </summary>
		/// <param name="parent">Is the parent TransportConfigsCtrl control.</param>
		/// <param name="transportConfiguration">The TransportConfiguration which is editabled by this control.</param>
		public TransportConfigSslCtrl(TransportConfigsCtrl parent, SslTransportConfiguration transportConfiguration) : base(parent, transportConfiguration)
		{
			// The SSL-typed field and Model both point at the same configuration, so the base and
			// this class edit one object.
			this.Model = this.trConfig = transportConfiguration;
			if (this.trConfig.Comment == null)
			{
				this.trConfig.Comment = string.Empty;
			}

			// A configuration without a target gets a local HTTP data server on port 80.
			if (this.trConfig.Target == null)
			{
				IStorageServer target = StorageFactory<IStorageServer>.GetStorage("http://127.0.0.1:80");
				target.Comment = string.Empty;
				target.IsEncrypted = false;
				target.Password = string.Empty;
				target.Port = 80;
				target.UserName = string.Empty;
				target.Name = "Data Server";
				this.trConfig.Target = target;
			}

			// A negotiation server is only added when the data server uses plain HTTP; an HTTPS
			// data server is left without one.
			if (this.trConfig.Negotiation == null && this.trConfig.Target.Location.Scheme == Uri.UriSchemeHttp)
			{
				IStorageServer target = StorageFactory<IStorageServer>.GetStorage("https://127.0.0.1:443");
				target.Comment = string.Empty;
				target.IsEncrypted = false;
				target.Password = string.Empty;
				target.Port = 443;
				target.UserName = string.Empty;
				target.Name = "Negotiation Server";
				trConfig.Negotiation = target;
			}
		}

		/// <summary>
		/// Occurs when the SSL transport config has changed.
		/// </summary>
		public event EventHandler<TransportConfigEventArgs> TConfigSslChanged;

		#region Datalogger Config Properties

		/// <summary>
		/// Gets or Sets the data Host of the SSL-MDF
		/// </summary>
		public string DataHost
		{
			get
			{
				return this.trConfig.Target.Location.Host;
			}

			set
			{
				// An invalid host name is ignored and the old target kept, but the change event is
				// still raised.
				if (TransportConfigCtrl.CheckHostName(value) == null)
				{
					SetNewTarget(value);
				}

				this.OnTConfigSslChanged(EventKind.ChildrenChange);
			}
		}

		/// <summary>
		/// Gets or Sets the data port of the SSL-MDF
		/// </summary>
		public uint DataPort
		{
			get
			{
				return this.trConfig.Target.Port;
			}

			set
			{
				// Ports are clamped to 1..65535, e.g. 0 becomes 1 and 70000 becomes 65535.
				if (value < 1)
				{
					value = 1;
				}
				else if (value > 65535)
				{
					value = 65535;
				}

				this.trConfig.Target.Port = value;
				// The target is rebuilt from its own host so the scheme follows whether a
				// negotiation server exists.
				SetNewTarget(null);
				this.OnTConfigSslChanged(EventKind.ChildrenChange);
			}
		}

		/// <summary>
		/// Gets or Sets the SecureHost of the SSL-MDF
		/// </summary>
		public string SecureHost
		{
			get
			{
				return this.trConfig.Negotiation?.Location.Host;
			}

			set
			{
				// Setting null removes the negotiation server; SetNewTarget then switches the data
				// server to HTTPS.
				if (value == null)
				{
					this.trConfig.Negotiation = null;
				}
				else if (CheckHostName(value) == null)
				{
					string uri = "https://" + value;
					// The new server takes over comment, login, port and name from the old one.
					this.trConfig.Negotiation = this.GetNewStorage(uri, this.trConfig.Negotiation);
				}

				SetNewTarget(null);
				this.OnTConfigSslChanged(EventKind.ChildrenChange);
			}
		}

		/// <summary>
		/// Gets or Sets the SecureHostIP of the SSL-MDF
		/// </summary>
		public string SecureHostIP
		{
			get
			{
				if (this.trConfig.Negotiation != null)
				{
					return this.trConfig.Negotiation.Address?.ToString();
				}

				return null;
			}

			set
			{
				if (value == null)
				{
					this.trConfig.Negotiation = null;
				}
				else if (IPAddress.TryParse(value, out var addr) && this.trConfig.Negotiation != null)
				{
					// An invalid address, or one without a negotiation server, is ignored.
					this.trConfig.Negotiation.Address = addr;
				}

				this.OnTConfigSslChanged(EventKind.ChildrenChange);
			}
		}

		/// <summary>
		/// Gets or Sets the SecurePort of the SSL-MDF
		/// </summary>
		public uint SecurePort
		{
			get
			{
				return this.trConfig.Negotiation?.Port ?? 0;
			}

			set
			{
				if (value < 1)
				{
					value = 1;
				}
				else if (value > 65535)
				{
					value = 65535;
				}

				// The server is rebuilt from its own location before the port is set, so other
				// settings are kept. Without a negotiation server the port is ignored.
				if (this.trConfig.Negotiation != null)
				{
					this.trConfig.Negotiation = this.GetNewStorage(this.trConfig.Negotiation.Location.ToString(), this.trConfig.Negotiation);
					this.trConfig.Negotiation.Port = value;
				}
				this.OnTConfigSslChanged(EventKind.ChildrenChange);
			}
		}
		#endregion // DataLoggerConfig Properties

		#region Own Properties

		/// <summary>
		/// Tests if the given name is no valid hostname.
		/// </summary>
		/// <param name="name">The name to test.</param>
		/// <returns>null if ok, an error sting otherwise.</returns>
		public static string CheckHostName(string name)
		{
			// The name is wrapped in an https URL so Uri parsing checks it; only DNS names and
			// IPv4 addresses pass.
			if (!Uri.TryCreate("https://" + name + "/", UriKind.Absolute, out var uri))
			{
				return TransportConfigsCtrl.Res.GetString("ErrHostName");
			}
			else
			{
				if (uri.HostNameType != UriHostNameType.Dns && uri.HostNameType != UriHostNameType.IPv4)
				{
					return TransportConfigsCtrl.Res.GetString("ErrHostType");
				}
			}

			return null;
		}

		private void SetNewTarget(string host)
		{
			try
			{
				IStorageServer target = this.trConfig.Target;
				if (host == null)
				{
					host = target.Location.Host;
				}

				string format;
				// Without a negotiation server the data server must use HTTPS itself; with one it
				// uses HTTP.
				if (this.trConfig.Negotiation == null)
				{
					format = "https://{0}";
				}
				else
				{
					format = "http://{0}";
				}

				host = string.Format(format, host);
				this.trConfig.Target = this.GetNewStorage(host, target);
				// The address is kept while the host stays the same.
				if (this.trConfig.Target.Location.Host == target.Location.Host)
					this.trConfig.Target.Address = target.Address;
			}
			catch
			{
			}
		}

		private IStorageServer GetNewStorage(string uri, IStorageServer keep)
		{
			IStorageServer target = StorageFactory<IStorageServer>.GetStorage(uri);
			if (keep != null)
			{
				target.Comment = keep.Comment;
				target.IsEncrypted = keep.IsEncrypted;
				target.Password = keep.Password;
				target.Port = keep.Port;
				target.UserName = keep.UserName;
				target.Name = keep.Name;
				target.DynamicResolve = keep.DynamicResolve;
			}

			return target;
		}
		#endregion // Own Properties

		#region Dependent Methods

		/// <summary>
		/// Calls the TConfigSslChanged event when one of the underlying data changes.
		/// </summary>
		/// <param name="e">The kind of change occured.</param>
		internal void OnTConfigSslChanged(EventKind e)
		{
			this.SetModified();
			// Every change gets a new Uuid, marking the configuration as different from any copy
			// sent out earlier.
			this.trConfig.Uuid = Guid.NewGuid();

			if (this.TConfigSslChanged != null)
			{
				this.TConfigSslChanged(this, new TransportConfigEventArgs(this, e));
			}
		}
		#endregion // Dependent Methods
	}
}
