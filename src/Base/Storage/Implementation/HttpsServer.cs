using System;
using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Storage.Implementation
{
    /// <summary>
    /// An HTTP or HTTPS server (schemes http and https); it keeps the scheme it was created with.
    /// </summary>
    [DataContract(IsReference = true)]
    public class HttpsServer : AbstractStorageServer
    {
        [DataMember]
        private string scheme;

        public HttpsServer(Uri uri) : base(uri, uri.Scheme == Uri.UriSchemeHttps ? 443U : 80U)
        {
            scheme = uri.Scheme;
            IsEncrypted = scheme == Uri.UriSchemeHttps;
        }

        protected override string Scheme => scheme;
    }
}
