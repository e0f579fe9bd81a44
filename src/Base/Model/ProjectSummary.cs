/*
 * Keeps the projects and measurement configurations in two lists that are serialized as
 * data-contract fields. The properties hand out those same lists, so edits made through them
 * change the summary. Projects have no add method and are added through that list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DE.Velmerix.UniConf.Base.Model
{
    /// <summary>
    /// The projects and the measurement configurations of what the user opens and saves.
    /// </summary>
    [DataContract(IsReference = true)]
    public class ProjectSummary
    {
        [DataMember]
        private List<RecordingConfiguration> configurations;
        [DataMember]
        private List<Project> projects;

        public ProjectSummary()
        {
            configurations = new List<RecordingConfiguration>();
            projects = new List<Project>();
        }

        public IList<RecordingConfiguration> Configurations => configurations;

        public IList<Project> Projects => projects;

        public void AddConfiguration(RecordingConfiguration configuration)
        {
            configurations.Add(configuration);
        }

        public bool RemoveConfiguation(RecordingConfiguration configuration)
        {
            // False when the configuration is not in the list; only the first match is removed.
            return configurations.Remove(configuration);
        }
    }
}
