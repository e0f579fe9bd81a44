using System;
using System.Net;
using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Storage.Implementation
{
    /// <summary>
    /// What every upload server holds: host, port, base path, login and description. The
    /// <see cref="Location"/> is built from the current values as
    /// <c>scheme://[userinfo@]host:port/basepath/</c>; the user info is there only as the URI
    /// the server was created from gave it (it is not stored).
    /// </summary>
    [DataContract(IsReference = true)]
    public abstract class AbstractStorageServer : IStorageServer
    {
        /// <summary>
        /// Host name or address.
        /// </summary>
        [DataMember]
        protected string host;

        /// <summary>
        /// Base path, escaped as in a URI, without leading or trailing slash; empty for the root.
        /// </summary>
        [DataMember]
        protected string basePath;

        [DataMember]
        private string address;

        /// <summary>
        /// User info of the URI the server was created from; null for none.
        /// </summary>
        private string userInfo;

        #region Constructor

        /// <summary>
        /// Takes host, port (<paramref name="defaultPort"/> when the URI has none), user name and
        /// password (from the user info) and base path from the URI. The address is the host's
        /// when the host is an IP address, otherwise null.
        /// </summary>
        protected AbstractStorageServer(Uri uri, uint defaultPort)
        {
            host = uri.Host;
            Port = uri.Port > 0 ? (uint)uri.Port : defaultPort;
            basePath = uri.AbsolutePath.Trim('/');
            userInfo = string.IsNullOrEmpty(uri.UserInfo) ? null : uri.UserInfo;
            string[] login = uri.UserInfo.Split(new char[] { ':' }, 2);
            UserName = Uri.UnescapeDataString(login[0]);
            Password = login.Length > 1 ? Uri.UnescapeDataString(login[1]) : string.Empty;
            Name = string.Empty;
            Comment = string.Empty;
            if (IPAddress.TryParse(host, out IPAddress ip))
                Address = ip;
        }

        #endregion

        #region IStorageServer

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public uint Port { get; set; }

        [DataMember]
        public bool IsEncrypted { get; set; }

        [DataMember]
        public bool DynamicResolve { get; set; }

        public IPAddress Address
        {
            get => IPAddress.TryParse(address, out IPAddress ip) ? ip : null;
            set => address = value?.ToString();
        }

        public Uri Location
        {
            get
            {
                string path = string.IsNullOrEmpty(basePath) ? "/" : "/" + basePath + "/";
                // Only a scheme unknown to Uri (Medap, Azure) can be without a host.
                if (string.IsNullOrEmpty(host))
                    return new Uri(Scheme + "://" + path);
                string login = userInfo == null ? string.Empty : userInfo + "@";
                return new Uri(string.Format("{0}://{1}{2}:{3}{4}", Scheme, login, host, Port, path));
            }
        }

        #endregion

        #region Scheme

        /// <summary>
        /// The URI scheme of the server.
        /// </summary>
        protected abstract string Scheme { get; }

        #endregion
    }
}
