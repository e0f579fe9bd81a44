using System;
using System.IO;
using System.Security.Cryptography;
using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Base.Model.DataLogger;

namespace DE.Velmerix.UniConf.Base.Storage.Implementation.LoggerConfig
{
    /// <summary>
    /// Writes the measurement configuration of a logger (see <see cref="LoggerConfigFile"/>): format
    /// 3 for a UniCAN 3 logger, 2 for the others. Its GUID is a hash of the format and the
    /// configuration, so the same configuration always gives the same GUID. Beside the file it
    /// writes "_meta": the configuration's XML alone, for the conversion service.
    /// </summary>
    public class Rec09Creator : IMeasureCreator, IDisposable
    {
        /// <summary>
        /// The name of the file on a memory card.
        /// </summary>
        public const string CardFileName = "MEASURE.CFG";

        private RecordingConfiguration configuration;
        private byte format;

        #region IMeasureCreator

        public bool ImmediateUpdate { get; set; }

        public bool DeleteData { get; set; }

        /// <summary>
        /// Writes the file to the path of a <c>velmerix.file</c> URI (to <see cref="CardFileName"/>
        /// where the path is a card folder) and "_meta" beside it; to the card in the logger of a
        /// <c>velmerix.uc2p</c> URI without "_meta".
        /// </summary>
        public void WriteConfiguration(string uri)
        {
            byte[] content = GetContent();
            byte flags = (byte)((ImmediateUpdate ? LoggerConfigFile.FlagImmediateUpdate : 0) | (DeleteData ? LoggerConfigFile.FlagDeleteData : 0));
            string path = LoggerConfigFile.Write(uri, CardFileName, format, ConfigurationType.Rec09, flags, GetGuid(content), content);
            if (path != null)
                File.WriteAllBytes(path + "_meta", content);
        }

        #endregion

        /// <summary>
        /// Binds the logger: its own measurement configuration, else its project's. False when
        /// there is neither.
        /// </summary>
        public bool CanHandle(IDataLogger logger)
        {
            configuration = logger.Configuration ?? logger.Project?.Configuration;
            format = (byte)(logger is UniCan3Logger ? 3 : 2);
            DeleteData = logger.DeleteData;
            return configuration != null;
        }

        /// <summary>
        /// The configuration as it would be written.
        /// </summary>
        public Rec09Overview GetRec09Overview()
        {
            byte[] content = GetContent();
            return new Rec09Overview(GetGuid(content), content);
        }

        public void Dispose()
        {
            configuration = null;
        }

        /// <summary>
        /// The GUID the configuration gets in the file of a UniCAN 3 logger (format 3) or of the
        /// other loggers (format 2).
        /// </summary>
        public static Guid GetGuid(RecordingConfiguration configuration, bool uniCan3)
        {
            var creator = new Rec09Creator { configuration = configuration, format = (byte)(uniCan3 ? 3 : 2) };
            return creator.GetGuid(creator.GetContent());
        }

        private byte[] GetContent()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                XmlModelStorage.WriteTo(ms, configuration);
                return ms.ToArray();
            }
        }

        private Guid GetGuid(byte[] content)
        {
            using (MD5 md5 = MD5.Create())
            {
                md5.TransformBlock(new[] { format }, 0, 1, null, 0);
                md5.TransformFinalBlock(content, 0, content.Length);
                return new Guid(md5.Hash);
            }
        }
    }
}
