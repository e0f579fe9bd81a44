namespace DE.Velmerix.UniConf.Base.Storage
{
    /// <summary>
    /// The kinds of files the configurator hands to a logger.
    /// </summary>
    public enum ConfigurationType
    {
        Rec09,
        MetaInfo,
        Rec11,
        Firmware,
        U3Licensing,
        Configuration,
        QuickConfig
    }
}
