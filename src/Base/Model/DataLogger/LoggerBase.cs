using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model.DataLogger
{
    /// <summary>
    /// What every data logger holds. The article classes derive from it (or from a family base)
    /// and carry no data of their own: the class names the article, DataLoggerCapabilities holds
    /// its data.
    /// </summary>
    [DataContract(IsReference = true)]
    public abstract class LoggerBase : IDataLogger
    {
        protected LoggerBase()
        {
            F_NC = 8;
        }

        [DataMember]
        public string SerNo { get; set; }

        [DataMember]
        public string Vin { get; set; }

        [DataMember]
        public string PhoneNumber { get; set; }

        [DataMember]
        public Project Project { get; set; }

        [DataMember]
        public RecordingConfiguration Configuration { get; set; }

        public RecordingConfiguration Configuration_NoCheck
        {
            set { Configuration = value; }
        }

        [DataMember]
        public TransportConfiguration Transport { get; set; }

        [DataMember]
        public Conversion Conversion { get; set; }

        [DataMember]
        public string Firmware { get; set; }

        [DataMember]
        public bool DeleteData { get; set; }

        [DataMember]
        public int ApiLevel { get; set; }

        [DataMember]
        public byte[] Instrumentation { get; set; }

        [DataMember]
        public byte[] Licenses { get; set; }

        [DataMember]
        public int F_NC { get; private set; }
    }
}
