using System;
using System.Runtime.Serialization;
using DE.Velmerix.UniConf.Base.Model.Transport;
using DE.Velmerix.UniConf.Base.Storage;
using DE.Velmerix.UniConf.Base.Storage.Implementation;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// Transport (upload) configuration of a data logger: when and how long it transfers, over
    /// which network interface, to which server, and the optional MQTT broker it reports to.
    /// Times are in seconds, <see cref="FileSize"/> in kilobytes.
    /// </summary>
    [DataContract(IsReference = true)]
    public class TransportConfiguration
    {
        public TransportConfiguration()
        {
        }

        #region Identity

        /// <summary>
        /// Number of the configuration within its project; 0 until the project assigns one.
        /// </summary>
        [DataMember]
        public uint Id { get; internal set; }

        /// <summary>
        /// Identifies this state of the settings; renewed on every change.
        /// </summary>
        [DataMember]
        public Guid Uuid { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Comment { get; set; }

        #endregion

        #region Server and network

        /// <summary>
        /// The server the data logger uploads to.
        /// </summary>
        [DataMember]
        public IStorageServer Target { get; set; }

        /// <summary>
        /// The network interface the data logger uses: a <see cref="Modem"/>, a
        /// <see cref="NetworkDataInterface"/> (<see cref="Wlan"/>, <see cref="Lan"/>,
        /// <see cref="RndisUsb"/>), or null for none.
        /// </summary>
        [DataMember]
        public AbstractNetworkInterface HardwareInterface { get; set; }

        /// <summary>
        /// The network is available without the data logger having to set it up.
        /// </summary>
        [DataMember]
        public bool NetAvailable { get; set; }

        /// <summary>
        /// True when <see cref="Target"/> is a <see cref="MedapServer"/>.
        /// </summary>
        public bool IsMedap => Target is MedapServer;

        /// <summary>
        /// The configuration uses long names, which older data loggers cannot handle.
        /// </summary>
        [DataMember]
        public bool IsLongNames { get; set; }

        /// <summary>
        /// The MQTT broker the data logger reports its state to; null for none.
        /// </summary>
        [DataMember]
        public MqttBroker MqttBrokerInfo { get; set; }

        #endregion

        #region Transfer times

        /// <summary>
        /// Delay of the transfer after start-up; 0 switches it off.
        /// </summary>
        [DataMember]
        public uint StartUpTime { get; set; }

        [DataMember]
        public uint DurationStartUp { get; set; }

        /// <summary>
        /// Period of the periodic transfer; 0 switches it off.
        /// </summary>
        [DataMember]
        public uint Period { get; set; }

        [DataMember]
        public uint DurationPeriod { get; set; }

        /// <summary>
        /// Delay of the transfer after ignition off (terminal 15); 0 switches it off.
        /// </summary>
        [DataMember]
        public uint Klemme15End { get; set; }

        [DataMember]
        public uint DurationEnd { get; set; }

        /// <summary>
        /// The transfer after ignition off goes on until all data are sent.
        /// </summary>
        [DataMember]
        public bool ContinueEnd { get; set; }

        #endregion

        #region Retries and files

        [DataMember]
        public uint FastRetryCount { get; set; }

        [DataMember]
        public uint FastRetryTime { get; set; }

        [DataMember]
        public uint SlowRetryCount { get; set; }

        [DataMember]
        public uint SlowRetryTime { get; set; }

        /// <summary>
        /// Size of the uploaded files.
        /// </summary>
        [DataMember]
        public uint FileSize { get; set; }

        [DataMember]
        public CompressionType CompressionType { get; set; }

        /// <summary>
        /// Files are uploaded only when they are full.
        /// </summary>
        [DataMember]
        public bool GroupFilled { get; set; }

        #endregion
    }
}
