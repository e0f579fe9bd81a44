using System.Runtime.Serialization;
using DE.Velmerix.UniConf.Base.Interfaces;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// An interface of the logger that a configuration uses (CAN, Ethernet, digital output),
    /// with its number on the logger.
    /// </summary>
    [DataContract(IsReference = true)]
    public class LoggerInterface
    {
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Number of the interface on the logger, counted from 1 (CAN1, ETH1, DigOut1).
        /// </summary>
        [DataMember]
        public uint InterfaceNumber { get; set; }

        /// <summary>
        /// Virtual number on a physical Ethernet port: 0 is the port itself, 1 … its virtual
        /// interfaces (ETH1_V1 …).
        /// </summary>
        [DataMember]
        public uint VirtInterfaceNumber { get; set; }

        /// <summary>
        /// The hardware settings of the interface.
        /// </summary>
        [DataMember]
        public AbstractHwInterface HWInterface { get; set; }
    }
}
