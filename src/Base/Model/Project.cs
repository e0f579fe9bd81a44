using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// A project: its data loggers and transport configurations, and the defaults
    /// the loggers use where they have no setting of their own.
    /// </summary>
    [DataContract(IsReference = true)]
    public class Project
    {
        [DataMember]
        private List<IDataLogger> dataLogger;
        [DataMember]
        private List<TransportConfiguration> transportConfigurations;
        [DataMember]
        private List<Conversion> conversions;

        public Project()
        {
            dataLogger = new List<IDataLogger>();
            transportConfigurations = new List<TransportConfiguration>();
            conversions = new List<Conversion>();
        }

        #region Properties

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// URI of the file the project was loaded from or saved to.
        /// </summary>
        [DataMember]
        public string FileName { get; set; }

        /// <summary>
        /// Default API level of the UniCAN 2 loggers.
        /// </summary>
        [DataMember]
        public int ApiLevel { get; set; }

        /// <summary>
        /// Default API level of the UniCAN 3 loggers.
        /// </summary>
        [DataMember]
        public int ApiLevel3 { get; set; }

        /// <summary>
        /// Default measurement configuration of the loggers.
        /// </summary>
        [DataMember]
        public RecordingConfiguration Configuration { get; set; }

        public IList<IDataLogger> DataLogger => dataLogger;

        public IList<TransportConfiguration> TransportConfigurations => transportConfigurations;

        /// <summary>
        /// Default transport configuration of the loggers.
        /// </summary>
        [DataMember]
        public TransportConfiguration ActiveTransportConfiguration { get; set; }

        public IList<Conversion> Conversions => conversions;

        /// <summary>
        /// Default conversion of the loggers.
        /// </summary>
        [DataMember]
        public Conversion DefaultConversion { get; set; }

        #endregion

        #region Methods

        public void AddDataLogger(IDataLogger logger)
        {
            logger.Project = this;
            dataLogger.Add(logger);
        }

        public void RemoveDataLogger(IDataLogger logger)
        {
            dataLogger.Remove(logger);
        }

        /// <summary>
        /// Adds the configuration; one with Id 0 gets the next free Id.
        /// </summary>
        public void AddTransportConfiguration(TransportConfiguration configuration)
        {
            if (configuration.Id == 0)
                configuration.Id = transportConfigurations.Select(c => c.Id).DefaultIfEmpty(0u).Max() + 1;
            transportConfigurations.Add(configuration);
        }

        public bool RemoveTransportConfiguration(TransportConfiguration configuration)
        {
            return transportConfigurations.Remove(configuration);
        }

        #endregion
    }
}
