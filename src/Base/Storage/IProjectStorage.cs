using DE.Velmerix.UniConf.Base.Model;

namespace DE.Velmerix.UniConf.Base.Storage
{
    /// <summary>
    /// Reads and writes a project.
    /// </summary>
    public interface IProjectStorage
    {
        bool Write(Project project);
        Project Load();
        bool Write(ProjectSummary summary);
        ProjectSummary LoadSummary();
    }

    /// <summary>
    /// Reads a measurement configuration.
    /// </summary>
    public interface IConfigStorage
    {
        RecordingConfiguration Load();
    }
}
