using System.Net;

namespace DE.Velmerix.UniConf.Base.Storage
{
    /// <summary>
    /// A server that data loggers upload to and the program writes configurations to. Its
    /// <see cref="IDataStorage.Location"/> follows the current settings (<see cref="Port"/> and the
    /// server's host and base path).
    /// </summary>
    public interface IStorageServer : IDataStorage
    {
        string Name { get; set; }

        string Comment { get; set; }

        string UserName { get; set; }

        string Password { get; set; }

        uint Port { get; set; }

        bool IsEncrypted { get; set; }

        /// <summary>
        /// The data logger resolves the host name itself instead of using <see cref="Address"/>.
        /// </summary>
        bool DynamicResolve { get; set; }

        /// <summary>
        /// The IP address of the host, used when <see cref="DynamicResolve"/> is off; null when
        /// unknown.
        /// </summary>
        IPAddress Address { get; set; }
    }
}
