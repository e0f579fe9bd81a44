using System;

namespace DE.Velmerix.UniConf.Base.Storage
{
    /// <summary>
    /// A place that holds data, named by its URI.
    /// </summary>
    public interface IDataStorage
    {
        /// <summary>
        /// Where the data are.
        /// </summary>
        Uri Location { get; }
    }
}
