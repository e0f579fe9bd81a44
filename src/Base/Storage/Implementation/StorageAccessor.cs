using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Base.Storage.Implementation.DataStorage;

using FluentFTP;
using FluentFTP.Exceptions;
using Renci.SshNet;
using Renci.SshNet.Common;

namespace DE.Velmerix.UniConf.Base.Storage.Implementation
{
    /// <summary>
    /// Writes files for data loggers to an upload server. The folder layout the loggers poll,
    /// below the base path (the path of the server's URI):
    /// <list type="bullet">
    /// <item><c>&lt;base&gt;/&lt;serial&gt;/immediate/&lt;file&gt;</c>: <see cref="Write"/> with direct = true, the logger applies the file at once;</item>
    /// <item><c>&lt;base&gt;/&lt;serial&gt;/delayed/&lt;file&gt;</c>: <see cref="Write"/> with direct = false, the logger applies the file at its next start;</item>
    /// <item><c>&lt;base&gt;/repository/&lt;prefix&gt;_&lt;GUID in upper case&gt;.VELMERIX</c>: <see cref="WriteRepository"/>,
    /// prefix CFG for <see cref="ConfigurationType.Configuration"/>, DNV for <see cref="ConfigurationType.QuickConfig"/>.</item>
    /// </list>
    /// &lt;serial&gt; is the logger's serial number; &lt;file&gt; is by type: Rec09 MEASURE.CFG,
    /// MetaInfo MEASURE.META, Rec11 TRANSPORT.CFG, Firmware FIRMWARE.VFW, U3Licensing LICENSE.LIC.
    /// Whether a UniCan3 logger is protected changes nothing in the layout.
    /// <see cref="Prepare"/> creates the three folders (and every missing level above them);
    /// the write methods expect them to be there. HTTP servers cannot create folders.
    /// </summary>
    public abstract class StorageAccessor : IStorageAccessor
    {
        private const int TimeoutMs = 10000;

        /// <summary>
        /// The base path, unescaped, without trailing slash; empty for the root.
        /// </summary>
        private readonly string basePath;

        protected StorageAccessor(string basePath)
        {
            this.basePath = basePath.TrimEnd('/', '\\');
        }

        #region Factory

        /// <summary>
        /// The accessor for the server the URI stands for, by its scheme: velmerix.file (a
        /// folder), ftp, ftps (explicit TLS), sftp, http, https, velmerix.medap (HTTPS) and azure
        /// (Azure blob storage: host = container, user = storage account, password = SAS token).
        /// User name and password are taken from the URI's user info. An unknown scheme throws
        /// <see cref="ArgumentException"/>.
        /// </summary>
        public static IStorageAccessor CreateStorageAccessor(Uri uri)
        {
            string path = Uri.UnescapeDataString(uri.AbsolutePath);
            string[] login = uri.UserInfo.Split(new char[] { ':' }, 2);
            string user = Uri.UnescapeDataString(login[0]);
            string password = login.Length > 1 ? Uri.UnescapeDataString(login[1]) : string.Empty;
            switch (uri.Scheme)
            {
                case "ftp":
                    return new FtpAccessor(uri.Host, uri.Port, path, user, password, false);
                case "ftps":
                    return new FtpAccessor(uri.Host, uri.Port, path, user, password, true);
                case "sftp":
                    return new SftpAccessor(uri.Host, uri.Port > 0 ? uri.Port : 22, path, user, password);
                case "http":
                case "https":
                    return new HttpAccessor(uri.Scheme + "://" + uri.Authority, path, user, password);
            }
            if (uri.Scheme == FolderStorage.UriScheme)
                return new FolderAccessor(FolderStorage.GetPath(uri.OriginalString));
            if (uri.Scheme == MedapServer.UriScheme)
                return new HttpAccessor(Uri.UriSchemeHttps + "://" + uri.Authority, path, user, password);
            if (uri.Scheme == AzureBlobServer.UriScheme)
                return new AzureAccessor(user, uri.Host, path, password);
            throw new ArgumentException("No storage accessor for the scheme " + uri.Scheme);
        }

        #endregion

        #region IStorageAccessor

        public bool Prepare(IDataLogger logger)
        {
            return CreateDirectory(LoggerFolder(logger, true))
                && CreateDirectory(LoggerFolder(logger, false))
                && CreateDirectory(basePath + "/repository");
        }

        public bool Write(IDataLogger logger, Stream content, ConfigurationType type, bool direct, bool notProtectedUc3)
        {
            return WriteFile(LoggerFolder(logger, direct) + "/" + GetFileName(type), content);
        }

        public void WriteRepository(Stream content, ConfigurationType type, string guid)
        {
            string prefix;
            switch (type)
            {
                case ConfigurationType.Configuration: prefix = "CFG"; break;
                case ConfigurationType.QuickConfig: prefix = "DNV"; break;
                default: throw new ArgumentException("No repository file for " + type);
            }
            string path = basePath + "/repository/" + prefix + "_" + guid.ToUpperInvariant() + ".VELMERIX";
            if (!WriteFile(path, content))
                throw new IOException("The server refused " + path);
        }

        public virtual void Dispose()
        {
        }

        #endregion

        #region Layout

        private string LoggerFolder(IDataLogger logger, bool direct)
        {
            return basePath + "/" + logger.SerNo + (direct ? "/immediate" : "/delayed");
        }

        private static string GetFileName(ConfigurationType type)
        {
            switch (type)
            {
                case ConfigurationType.Rec09: return "MEASURE.CFG";
                case ConfigurationType.MetaInfo: return "MEASURE.META";
                case ConfigurationType.Rec11: return "TRANSPORT.CFG";
                case ConfigurationType.Firmware: return "FIRMWARE.VFW";
                case ConfigurationType.U3Licensing: return "LICENSE.LIC";
                default: throw new ArgumentException("No logger file for " + type);
            }
        }

        #endregion

        #region Transport primitives

        /// <summary>
        /// Creates the folder and every missing level above it (existing ones are fine); false
        /// when the server refuses.
        /// </summary>
        protected abstract bool CreateDirectory(string path);

        /// <summary>
        /// Writes the content from its current position to the file, replacing it; true on success.
        /// </summary>
        protected abstract bool WriteFile(string path, Stream content);

        #endregion

        #region Transports

        /// <summary>
        /// A local folder, a share or a memory card.
        /// </summary>
        private sealed class FolderAccessor : StorageAccessor
        {
            public FolderAccessor(string basePath) : base(basePath)
            {
            }

            protected override bool CreateDirectory(string path)
            {
                try
                {
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                {
                    return false;
                }
            }

            protected override bool WriteFile(string path, Stream content)
            {
                using (FileStream fs = File.Create(path))
                {
                    content.CopyTo(fs);
                }
                return true;
            }
        }

        /// <summary>
        /// An FTP server, with explicit TLS for ftps.
        /// </summary>
        private sealed class FtpAccessor : StorageAccessor
        {
            private readonly FtpClient client;

            public FtpAccessor(string host, int port, string basePath, string user, string password, bool explicitTls) : base(basePath)
            {
                client = new FtpClient(host, port > 0 ? port : 21);
                if (user.Length > 0)
                    client.Credentials = new NetworkCredential(user, password);
                client.Config.EncryptionMode = explicitTls ? FtpEncryptionMode.Explicit : FtpEncryptionMode.None;
                client.Config.ConnectTimeout = TimeoutMs;
                client.Config.DataConnectionConnectTimeout = TimeoutMs;
                client.Connect();
            }

            protected override bool CreateDirectory(string path)
            {
                try
                {
                    // Creates the missing levels; an existing folder is skipped.
                    client.CreateDirectory(path);
                    return true;
                }
                catch (FtpCommandException)
                {
                    return false;
                }
            }

            protected override bool WriteFile(string path, Stream content)
            {
                return client.UploadStream(content, path, FtpRemoteExists.Overwrite) == FtpStatus.Success;
            }

            public override void Dispose()
            {
                client.Dispose();
            }
        }

        /// <summary>
        /// An SFTP server.
        /// </summary>
        private sealed class SftpAccessor : StorageAccessor
        {
            private readonly SftpClient client;

            public SftpAccessor(string host, int port, string basePath, string user, string password) : base(basePath)
            {
                client = new SftpClient(host, port, user, password);
                client.ConnectionInfo.Timeout = TimeSpan.FromMilliseconds(TimeoutMs);
                client.Connect();
            }

            protected override bool CreateDirectory(string path)
            {
                try
                {
                    string level = string.Empty;
                    foreach (string name in path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        level += "/" + name;
                        if (!client.Exists(level))
                            client.CreateDirectory(level);
                    }
                    return true;
                }
                catch (SftpPermissionDeniedException)
                {
                    return false;
                }
            }

            protected override bool WriteFile(string path, Stream content)
            {
                client.UploadFile(content, path, true);
                return true;
            }

            public override void Dispose()
            {
                client.Dispose();
            }
        }

        /// <summary>
        /// An HTTP(S) server taking files by PUT, with basic authentication when a user is given.
        /// </summary>
        private class HttpAccessor : StorageAccessor
        {
            private readonly string root;
            private readonly string authorization;

            /// <param name="root">Scheme and authority, e.g. https://host:port.</param>
            public HttpAccessor(string root, string basePath, string user, string password) : base(basePath)
            {
                this.root = root;
                if (user.Length > 0)
                    authorization = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
            }

            protected override bool CreateDirectory(string path)
            {
                return true;
            }

            protected override bool WriteFile(string path, Stream content)
            {
                HttpWebRequest request = CreateRequest(root + string.Join("/", path.Split('/').Select(Uri.EscapeDataString)));
                request.Method = "PUT";
                request.Timeout = TimeoutMs;
                if (authorization != null)
                    request.Headers[HttpRequestHeader.Authorization] = authorization;
                using (Stream rs = request.GetRequestStream())
                {
                    content.CopyTo(rs);
                }
                // A status other than 2xx throws a WebException.
                using (request.GetResponse())
                {
                }
                return true;
            }

            /// <summary>
            /// The request for the escaped URL of a file.
            /// </summary>
            protected virtual HttpWebRequest CreateRequest(string url)
            {
                return (HttpWebRequest)WebRequest.Create(url);
            }
        }

        /// <summary>
        /// An Azure blob container, written with a SAS token as block blobs.
        /// </summary>
        private sealed class AzureAccessor : HttpAccessor
        {
            private readonly string sas;

            public AzureAccessor(string account, string container, string basePath, string sas)
                : base("https://" + account + ".blob.core.windows.net", "/" + container + basePath, string.Empty, string.Empty)
            {
                this.sas = sas.TrimStart('?');
            }

            protected override HttpWebRequest CreateRequest(string url)
            {
                HttpWebRequest request = base.CreateRequest(url + "?" + sas);
                request.Headers["x-ms-blob-type"] = "BlockBlob";
                request.Headers["x-ms-version"] = "2023-08-23";
                return request;
            }
        }

        #endregion
    }
}
