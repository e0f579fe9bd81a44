using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// How a data logger checks that its network connection reaches the internet.
    /// </summary>
    public enum eNetConnCheckType
    {
        /// <summary>
        /// Not configured; the data logger's own default applies.
        /// </summary>
        NOT_SET = 0,

        /// <summary>
        /// No check.
        /// </summary>
        DISABLED,

        /// <summary>
        /// An HTTP request to <see cref="AbstractNetworkInterface.nettConnCheckUri"/>.
        /// </summary>
        HTTP,
    }

    /// <summary>
    /// A network interface of a data logger: a <see cref="Modem"/> or a
    /// <see cref="NetworkDataInterface"/>.
    /// </summary>
    [DataContract(IsReference = true)]
    public abstract class AbstractNetworkInterface
    {
        #region Connection check

        /// <summary>
        /// How the connection is checked.
        /// </summary>
        [DataMember]
        public eNetConnCheckType netConnCheckType;

        /// <summary>
        /// The address requested by the HTTP connection check.
        /// </summary>
        [DataMember]
        public string nettConnCheckUri;

        #endregion

        #region Description

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Comment { get; set; }

        #endregion
    }
}
