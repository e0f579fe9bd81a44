using System;
using System.Runtime.Serialization;
using DE.Velmerix.UniConf.Base.Storage;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// Conversion of recorded data into engineering values by the remote conversion service:
    /// the service, where the loggers' data are uploaded to and where the service reads them.
    /// </summary>
    [DataContract(IsReference = true)]
    public class Conversion
    {
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// The conversion service; null when the conversion has none.
        /// </summary>
        [DataMember]
        public DnvAddress Dnv { get; set; }

        [DataMember]
        public ConversionStorage UploadPath { get; set; } = new ConversionStorage();

        [DataMember]
        public ConversionStorage Source { get; set; } = new ConversionStorage();

        /// <summary>
        /// The kinds of recorded data the conversion takes (flags).
        /// </summary>
        [DataMember]
        public int StorageClasses { get; set; }
    }

    /// <summary>
    /// Host and port of a remote conversion service.
    /// </summary>
    [DataContract]
    public class DnvAddress
    {
        [DataMember]
        public string Host { get; set; }

        [DataMember]
        public int Port { get; set; }
    }

    /// <summary>
    /// A place for recorded data: a folder or a server, and its network (UNC) path.
    /// </summary>
    [DataContract]
    public class ConversionStorage
    {
        [DataMember]
        public IDataStorage DataStorage { get; set; }

        [DataMember]
        public string UncPath { get; set; }

        /// <summary>
        /// Where the data go, with the server's credentials in the URI.
        /// </summary>
        public Uri TargetCred
        {
            get
            {
                if (!(DataStorage is IStorageServer server))
                    return DataStorage?.Location;
                return new UriBuilder(server.Location)
                {
                    UserName = Uri.EscapeDataString(server.UserName ?? string.Empty),
                    Password = Uri.EscapeDataString(server.Password ?? string.Empty)
                }.Uri;
            }
        }
    }
}
