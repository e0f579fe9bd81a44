using System.Runtime.Serialization;
using DE.Velmerix.UniConf.Base.Model.Encryption;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// The MQTT broker a data logger reports its state to.
    /// </summary>
    [DataContract(IsReference = true)]
    public class MqttBroker
    {
        public MqttBroker()
        {
        }

        [DataMember]
        public string Host { get; set; }

        [DataMember]
        public int Port { get; set; }

        /// <summary>
        /// The connection is kept open instead of being opened for each message.
        /// </summary>
        [DataMember]
        public bool PermanentConn { get; set; }

        /// <summary>
        /// The protocol, as the Gui's eMqttProtocol.
        /// </summary>
        [DataMember]
        public int Protocol { get; set; }

        /// <summary>
        /// Heartbeat interval in seconds.
        /// </summary>
        [DataMember]
        public uint HBeat { get; set; }

        /// <summary>
        /// Topic of the status messages; "%s" stands for the data logger.
        /// </summary>
        [DataMember]
        public string StatusTopic { get; set; }

        /// <summary>
        /// Interval of the status messages in seconds.
        /// </summary>
        [DataMember]
        public uint StatusPeriod { get; set; }

        [DataMember]
        public string Username { get; set; }

        [DataMember]
        public string Password { get; set; }

        /// <summary>
        /// Whether the data logger logs in with its own certificates.
        /// </summary>
        [DataMember]
        public eCredTypes CredType { get; set; }
    }
}
