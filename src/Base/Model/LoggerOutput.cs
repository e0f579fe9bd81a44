using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// An output of the logger (a digital output) that a trigger switches.
    /// </summary>
    [DataContract(IsReference = true)]
    public class LoggerOutput
    {
        #region Fields

        /// <summary>
        /// The logger interface the output switches.
        /// </summary>
        [DataMember]
        private LoggerInterface output;

        #endregion

        #region Constructors

        public LoggerOutput()
        {
        }

        /// <param name="input">trigger that switches the output; null for none</param>
        /// <param name="output">logger interface the output switches</param>
        public LoggerOutput(ITrigger input, LoggerInterface output)
        {
            Input = input;
            this.output = output;
        }

        #endregion

        #region Properties

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool Active { get; set; }

        /// <summary>
        /// The trigger that switches the output; null for none.
        /// </summary>
        [DataMember]
        public ITrigger Input { get; private set; }

        #endregion
    }
}
