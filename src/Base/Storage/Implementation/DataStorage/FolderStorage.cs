using System;
using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Storage.Implementation.DataStorage
{
    /// <summary>
    /// A folder as data storage (a local folder, a share or a memory card). Its URI is
    /// <c>velmerix.file:///</c> followed by the folder's path as the system writes it
    /// (<c>velmerix.file:///C:\Data</c>, <c>velmerix.file:////home/data</c>).
    /// </summary>
    [DataContract(IsReference = true)]
    public class FolderStorage : IDataStorage
    {
        public const string UriScheme = "velmerix.file";

        private const string UriPrefix = UriScheme + ":///";

        [DataMember]
        private string location;

        public FolderStorage(Uri location)
        {
            this.location = location.OriginalString;
        }

        public Uri Location => new Uri(location);

        /// <summary>
        /// The path of a <c>velmerix.file</c> or <c>file</c> URI.
        /// </summary>
        public static string GetPath(string uri)
        {
            return uri.StartsWith(UriPrefix, StringComparison.OrdinalIgnoreCase)
                ? uri.Substring(UriPrefix.Length)
                : new Uri(uri).LocalPath;
        }
    }
}
