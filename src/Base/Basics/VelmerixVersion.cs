namespace DE.Velmerix.UniConf.Base.Basics
{
    /// <summary>
    /// A version of a Velmerix file format, as text (e.g. "1.0").
    /// </summary>
    public class VelmerixVersion
    {
        public string VersionString { get; set; }
    }
}
