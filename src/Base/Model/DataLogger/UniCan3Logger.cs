using System.Runtime.Serialization;
using DE.Velmerix.UniConf.Gui.Controller.Proj;

namespace DE.Velmerix.UniConf.Base.Model.DataLogger
{
    /// <summary>
    /// Family base of the UniCAN 3 loggers, which can encrypt their communication and card.
    /// </summary>
    [DataContract(IsReference = true)]
    public abstract class UniCan3Logger : LoggerBase, ISecureDevice
    {
        [DataMember]
        public bool IsProtected { get; set; }

        [DataMember]
        public eEncryptionStrength Strength { get; set; }

        [DataMember]
        public MappedString DevicePassword { get; set; }
    }
}
