using DE.Velmerix.UniConf.Base.Model;

namespace DE.Velmerix.UniConf.Base.Storage.Implementation.LoggerConfig
{
    /// <summary>
    /// Writes the transport configuration of a logger (see <see cref="LoggerConfigFile"/>); its GUID
    /// is the transport configuration's <see cref="TransportConfiguration.Uuid"/>.
    /// </summary>
    public class TransportCreator : ITransportCreator
    {
        /// <summary>
        /// The name of the file on a memory card.
        /// </summary>
        public const string CardFileName = "TRANSPORT.CFG";

        private TransportConfiguration transport;

        public bool ImmediateUpdate { get; set; }

        /// <summary>
        /// The format byte of the file.
        /// </summary>
        protected virtual byte Format => 1;

        /// <summary>
        /// Binds the logger: its own transport configuration, else its project's active one. False
        /// when there is neither.
        /// </summary>
        public bool CanHandle(IDataLogger logger)
        {
            transport = logger.Transport ?? logger.Project?.ActiveTransportConfiguration;
            return transport != null;
        }

        /// <summary>
        /// Writes the file to the path of a <c>velmerix.file</c> URI (to <see cref="CardFileName"/>
        /// where the path is a card folder), or to the card in the logger of a <c>velmerix.uc2p</c>
        /// URI.
        /// </summary>
        public void WriteConfiguration(string uri)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                XmlModelStorage.WriteTo(ms, transport);
                LoggerConfigFile.Write(uri, CardFileName, Format, ConfigurationType.Rec11,
                    ImmediateUpdate ? LoggerConfigFile.FlagImmediateUpdate : (byte)0, transport.Uuid, ms.ToArray());
            }
        }
    }
}
