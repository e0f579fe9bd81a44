using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

using DE.Velmerix.UniConf.Base.Model;

namespace DE.Velmerix.UniConf.Base.Storage.Implementation.DataConversion
{
    /// <summary>
    /// The configuration of the remote conversion service for a set of loggers, written as XML:
    /// <code>
    /// &lt;ConverterConfig Version="1.0"&gt;
    ///   &lt;Logger SerNo="1001-CAN2L" Type="UC2P1130101" Vin="..." Configuration="..." /&gt;
    /// &lt;/ConverterConfig&gt;
    /// </code>
    /// Configuration is the logger's own recording configuration, else the project's, else empty.
    /// </summary>
    public class ConverterConfig
    {
        private readonly string version;
        private readonly List<IDataLogger> loggers;

        /// <summary>
        /// Created by ConfigurationFactory for a version it knows.
        /// </summary>
        internal ConverterConfig(string version)
        {
            this.version = version;
            loggers = new List<IDataLogger>();
        }

        public void Add(IDataLogger logger)
        {
            loggers.Add(logger);
        }

        /// <summary>
        /// Writes the configuration to the file of a file URI; false for another kind of URI.
        /// </summary>
        public bool Write(Uri uri)
        {
            if (!uri.IsFile)
                return false;
            var settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            using (XmlWriter writer = XmlWriter.Create(uri.LocalPath, settings))
            {
                writer.WriteStartElement("ConverterConfig");
                writer.WriteAttributeString("Version", version);
                foreach (IDataLogger logger in loggers)
                {
                    RecordingConfiguration config = logger.Configuration
                        ?? (logger.Project != null ? logger.Project.Configuration : null);
                    writer.WriteStartElement("Logger");
                    writer.WriteAttributeString("SerNo", logger.SerNo ?? "");
                    writer.WriteAttributeString("Type", logger.GetType().Name);
                    writer.WriteAttributeString("Vin", logger.Vin ?? "");
                    writer.WriteAttributeString("Configuration", (config != null ? config.Name : null) ?? "");
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            return true;
        }
    }
}
