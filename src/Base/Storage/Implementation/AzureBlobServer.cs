using System;
using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Storage.Implementation
{
    /// <summary>
    /// An Azure blob storage (scheme azure): the host of the location is the container, the
    /// user name the storage account and the password the SAS token.
    /// </summary>
    [DataContract(IsReference = true)]
    public class AzureBlobServer : AbstractStorageServer
    {
        /// <summary>
        /// The URI scheme of Azure blob storages.
        /// </summary>
        public static string UriScheme => "azure";

        public AzureBlobServer(Uri uri) : base(uri, 443)
        {
            IsEncrypted = true;
            DynamicResolve = true;
            Api = "2023-08-23";
        }

        protected override string Scheme => UriScheme;

        /// <summary>
        /// The blob container (the host of the location).
        /// </summary>
        public string Container
        {
            get => host;
            set => host = value;
        }

        /// <summary>
        /// Folder in the container with a leading slash (the path of the location).
        /// </summary>
        public string BasePath
        {
            get => "/" + basePath;
            set => basePath = (value ?? string.Empty).Trim('/');
        }

        /// <summary>
        /// Version of the Azure storage REST API (x-ms-version).
        /// </summary>
        [DataMember]
        public string Api { get; set; }
    }
}
