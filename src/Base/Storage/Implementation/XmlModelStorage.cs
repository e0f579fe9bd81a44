/*
 * Reads and writes a project, a project summary or a measurement configuration as
 * DataContractSerializer XML, using the model types found in this assembly as known types. The
 * URI-only constructor makes both reads and writes use the file at the URI's local path. The
 * stream constructor buffers a readable stream, so reads come from memory. A stream that cannot be
 * read is kept as the target for writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using DE.Velmerix.UniConf.Base.Model;

namespace DE.Velmerix.UniConf.Base.Storage.Implementation
{
    /// <summary>
    /// A project or a measurement configuration as XML of the model (DataContractSerializer), in
    /// a file or on a stream.
    /// </summary>
    public class XmlModelStorage : IProjectStorage, IConfigStorage
    {
        /// <summary>
        /// Every model type, so that interface-typed members (loggers, servers, network
        /// interfaces) can be written and read.
        /// </summary>
        private static readonly Type[] knownTypes = typeof(XmlModelStorage).Assembly.GetTypes()
            .Where(t => t.Namespace != null && t.Namespace.StartsWith("DE.Velmerix.UniConf.Base", StringComparison.Ordinal)
                && t.IsDefined(typeof(DataContractAttribute), false) && !t.IsGenericTypeDefinition)
            .ToArray();

        private readonly Uri uri;
        private readonly Stream target;
        /// <summary>
        /// A non-null buffer makes every Read use memory instead of the file.
        /// </summary>
        private readonly byte[] content;

        public XmlModelStorage(Uri uri)
        {
            this.uri = uri;
        }

        public XmlModelStorage(Stream stream, Uri uri)
        {
            this.uri = uri;
            // A readable stream is copied whole here, so the caller can close it before Load is
            // called; such an instance still writes to the URI's file.
            if (stream.CanRead)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    stream.CopyTo(ms);
                    content = ms.ToArray();
                }
            }
            else
            {
                target = stream;
            }
        }

        public bool Write(Project project)
        {
            return Write<Project>(project);
        }

        public bool Write(ProjectSummary summary)
        {
            return Write<ProjectSummary>(summary);
        }

        public Project Load()
        {
            return Read<Project>();
        }

        public ProjectSummary LoadSummary()
        {
            return Read<ProjectSummary>();
        }

        private bool Write<T>(T graph)
        {
            // Writes go to the kept stream if there is one; otherwise File.Create replaces the
            // file. Failures surface as exceptions, because the method itself always returns true.
            if (target != null)
            {
                WriteTo(target, graph);
            }
            else
            {
                using (FileStream fs = File.Create(uri.LocalPath))
                    WriteTo(fs, graph);
            }
            return true;
        }

        RecordingConfiguration IConfigStorage.Load()
        {
            return Read<RecordingConfiguration>();
        }

        private static DataContractSerializer Serializer<T>()
        {
            // With PreserveObjectReferences off, an object reached twice is written twice, and a
            // cycle throws.
            return new DataContractSerializer(typeof(T), new DataContractSerializerSettings { KnownTypes = knownTypes, PreserveObjectReferences = false });
        }

        internal static void WriteTo<T>(Stream stream, T graph)
        {
            // CloseOutput false keeps the caller's stream open after disposing the writer flushes
            // it.
            using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true, CloseOutput = false }))
                Serializer<T>().WriteObject(writer, graph);
        }

        private T Read<T>()
        {
            // The memory buffer wins over the file whenever it was filled.
            using (Stream s = content != null ? (Stream)new MemoryStream(content) : File.OpenRead(uri.LocalPath))
                return (T)Serializer<T>().ReadObject(s);
        }
    }
}
