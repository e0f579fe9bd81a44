using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// A measurement (recording) configuration: its name, the file it is written to, the logger
    /// interfaces it uses, its triggers and its outputs.
    /// </summary>
    [DataContract(IsReference = true)]
    public class RecordingConfiguration
    {
        #region Fields

        [DataMember]
        private List<LoggerInterface> interfaces;
        [DataMember]
        private List<ITrigger> triggers;
        [DataMember]
        private List<LoggerOutput> outputs;

        #endregion

        public RecordingConfiguration()
        {
            interfaces = new List<LoggerInterface>();
            triggers = new List<ITrigger>();
            outputs = new List<LoggerOutput>();
        }

        #region Properties

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Name of the configuration file on the logger (the name plus ".CFG").
        /// </summary>
        [DataMember]
        public string FileName { get; set; }

        public IList<LoggerInterface> Interfaces => interfaces;

        public IList<LoggerOutput> Outputs => outputs;

        #endregion

        #region Methods

        public void AddInterface(LoggerInterface loggerInterface)
        {
            interfaces.Add(loggerInterface);
        }

        public void AddTrigger(ITrigger trigger)
        {
            triggers.Add(trigger);
        }

        public void AddOutput(LoggerOutput output)
        {
            outputs.Add(output);
        }

        #endregion
    }
}
