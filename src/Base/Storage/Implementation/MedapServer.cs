using System;
using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Storage.Implementation
{
    /// <summary>
    /// A Medap server: an HTTPS server with the Medap protocol, optionally with an auxiliary
    /// server. Its scheme is <see cref="UriScheme"/>.
    /// </summary>
    [DataContract(IsReference = true)]
    public class MedapServer : AbstractStorageServer
    {
        /// <summary>
        /// The URI scheme of Medap servers.
        /// </summary>
        public static string UriScheme => "velmerix.medap";

        public MedapServer(Uri uri) : base(uri, 443)
        {
            IsEncrypted = true;
            DynamicResolve = true;
            CheckCert = true;
            CheckRootCA = true;
            AuxHost = string.Empty;
            AuxBasePath = "/";
            AuxPort = 443;
        }

        protected override string Scheme => UriScheme;

        #region Server

        /// <summary>
        /// Host of the server (the host of the location).
        /// </summary>
        public string Host
        {
            get => host;
            set => host = value;
        }

        /// <summary>
        /// Base path of the server with a leading slash (the path of the location).
        /// </summary>
        public string BasePath
        {
            get => "/" + basePath;
            set => basePath = (value ?? string.Empty).Trim('/');
        }

        #endregion

        #region Auxiliary server

        /// <summary>
        /// The auxiliary server is used.
        /// </summary>
        [DataMember]
        public bool HasAuxServer { get; set; }

        [DataMember]
        public string AuxHost { get; set; }

        [DataMember]
        public uint AuxPort { get; set; }

        [DataMember]
        public string AuxBasePath { get; set; }

        #endregion

        #region Checks

        /// <summary>
        /// The data logger checks the server's certificate.
        /// </summary>
        [DataMember]
        public bool CheckCert { get; set; }

        /// <summary>
        /// The data logger checks the login.
        /// </summary>
        [DataMember]
        public bool CheckLogin { get; set; }

        /// <summary>
        /// The data logger checks the certificate's root authority.
        /// </summary>
        [DataMember]
        public bool CheckRootCA { get; set; }

        #endregion
    }
}
