using System.Runtime.Serialization;
using DE.Velmerix.UniConf.Base.Storage;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// Conversion of recorded data into engineering values by the remote conversion service
    /// (DNV): where the service runs, where converted data go and where the raw data come from.
    /// </summary>
    [DataContract(IsReference = true)]
    public class Conversion
    {
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Host of the conversion service.
        /// </summary>
        [DataMember]
        public string Host { get; set; }

        [DataMember]
        public uint Port { get; set; }

        /// <summary>
        /// Where the converted data are uploaded; null for none.
        /// </summary>
        [DataMember]
        public IDataStorage UploadPath { get; set; }

        /// <summary>
        /// Where the recorded data are taken from; null for the transport target.
        /// </summary>
        [DataMember]
        public IDataStorage Source { get; set; }
    }
}
