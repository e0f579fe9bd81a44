using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// The measurement configurations of what the user opens and saves.
    /// </summary>
    [DataContract(IsReference = true)]
    public class ProjectSummary
    {
        [DataMember]
        private List<RecordingConfiguration> configurations;

        public ProjectSummary()
        {
            configurations = new List<RecordingConfiguration>();
        }

        public IList<RecordingConfiguration> Configurations => configurations;

        public void AddConfiguration(RecordingConfiguration configuration)
        {
            configurations.Add(configuration);
        }

        public bool RemoveConfiguation(RecordingConfiguration configuration)
        {
            return configurations.Remove(configuration);
        }
    }
}
