using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Interfaces
{
    /// <summary>
    /// Physical layer of a CAN interface.
    /// </summary>
    public enum CanTypeEnumeration
    {
        HighSpeed,
        LowSpeed
    }

    /// <summary>
    /// A CAN interface.
    /// </summary>
    [DataContract(IsReference = true)]
    public class Can : AbstractHwInterface
    {
        [DataMember]
        public CanTypeEnumeration CanType { get; set; }

        /// <summary>
        /// Bit rate in bit/s.
        /// </summary>
        [DataMember]
        public uint BitRate { get; set; }

        /// <summary>
        /// Sample point in percent of the bit time.
        /// </summary>
        [DataMember]
        public uint SamplePoint { get; set; }
    }
}
