using System;
using System.IO;

using DE.Velmerix.UniConf.Base.Model;

namespace DE.Velmerix.UniConf.Base.Storage
{
    /// <summary>
    /// Writes files for data loggers to an upload server in the folder layout the loggers poll
    /// (see <see cref="Implementation.StorageAccessor"/>).
    /// </summary>
    public interface IStorageAccessor : IDisposable
    {
        /// <summary>
        /// Creates the logger's folders and the repository folder; false when the server refuses.
        /// </summary>
        bool Prepare(IDataLogger logger);

        /// <summary>
        /// Writes a file for the logger; <paramref name="direct"/> makes the logger apply it at
        /// once, otherwise at its next start. True on success.
        /// </summary>
        bool Write(IDataLogger logger, Stream content, ConfigurationType type, bool direct, bool notProtectedUc3);

        /// <summary>
        /// Writes a configuration to the repository under its Guid.
        /// </summary>
        void WriteRepository(Stream content, ConfigurationType type, string guid);
    }
}
