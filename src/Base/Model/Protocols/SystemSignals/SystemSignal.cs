using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model.Protocols.SystemSignals
{
    /// <summary>
    /// A signal that the logger produces itself (GPS, clock, status …).
    /// </summary>
    [DataContract(IsReference = true)]
    public class SystemSignal : ISignal
    {
        [DataMember]
        private List<Message> series;

        public SystemSignal()
        {
            series = new List<Message>();
        }

        /// <summary>
        /// The messages the signal is taken from (<see cref="SystemMessage"/> or other kinds).
        /// </summary>
        public IList<Message> Series => series;
    }
}
