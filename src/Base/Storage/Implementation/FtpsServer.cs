using System;
using System.Runtime.Serialization;
using DE.Velmerix.UniConf.Base.Model.Encryption;

namespace DE.Velmerix.UniConf.Base.Storage.Implementation
{
    /// <summary>
    /// An FTP server with TLS (scheme ftps), explicit (port 21) or implicit (port 990).
    /// </summary>
    [DataContract(IsReference = true)]
    public class FtpsServer : AbstractStorageServer
    {
        public FtpsServer(Uri uri) : base(uri, 21)
        {
            ExplicitTLS = true;
            RootCertificateInfo = string.Empty;
        }

        protected override string Scheme => "ftps";

        /// <summary>
        /// TLS is negotiated after connecting (AUTH TLS) instead of from the start.
        /// </summary>
        [DataMember]
        public bool ExplicitTLS { get; set; }

        /// <summary>
        /// The data logger checks the server's certificate.
        /// </summary>
        [DataMember]
        public bool VerifyServerCert { get; set; }

        /// <summary>
        /// The data logger checks that the certificate names the host.
        /// </summary>
        [DataMember]
        public bool VerifyServerUri { get; set; }

        /// <summary>
        /// Whether the data logger logs in with its own certificates.
        /// </summary>
        [DataMember]
        public eCredTypes CredType { get; set; }

        /// <summary>
        /// The root certificate the server's certificate is checked against; null for none.
        /// </summary>
        [DataMember]
        public byte[] RootCertificate { get; set; }

        /// <summary>
        /// File name of <see cref="RootCertificate"/>.
        /// </summary>
        [DataMember]
        public string RootCertificateInfo { get; set; }
    }
}
