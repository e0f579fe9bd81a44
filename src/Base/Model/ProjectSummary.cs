using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// What the user opens and saves: the measurement configurations and the open project.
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

        [DataMember]
        public Project Project { get; set; }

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
