using System;
using System.IO;

namespace DE.Velmerix.UniConf.Base.Storage.Implementation.LoggerConfig
{
    /// <summary>
    /// A measurement configuration as <see cref="Rec09Creator"/> would write it.
    /// </summary>
    public class Rec09Overview : IDisposable
    {
        internal Rec09Overview(Guid guid, byte[] content)
        {
            Guid = guid;
            Content = new MemoryStream(content, false);
        }

        public Guid Guid { get; }

        /// <summary>
        /// The configuration's XML.
        /// </summary>
        public Stream Content { get; }

        public void Dispose()
        {
            Content.Dispose();
        }
    }
}
