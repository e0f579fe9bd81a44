using System;
using System.IO;
using DE.Velmerix.UniConf.Base.Storage.Implementation;
using DE.Velmerix.UniConf.Base.Storage.Implementation.DataStorage;

namespace DE.Velmerix.UniConf.Base.Storage
{
    /// <summary>
    /// Creates the storage of a kind for a URI: the model files (<see cref="IProjectStorage"/>,
    /// <see cref="IConfigStorage"/>) for a file, a folder (<see cref="FolderStorage"/>) and the
    /// upload servers (<see cref="IStorageServer"/>, <see cref="IDataStorage"/>) by the URI's scheme.
    /// </summary>
    public static class StorageFactory<T> where T : class
    {
        /// <summary>
        /// The storage for the URI; an unknown scheme throws <see cref="ArgumentException"/>.
        /// </summary>
        public static T GetStorage(string uri)
        {
            Uri u = new Uri(uri);
            if (typeof(T) == typeof(IProjectStorage) || typeof(T) == typeof(IConfigStorage))
                return (T)(object)new XmlModelStorage(u);
            if (u.Scheme == FolderStorage.UriScheme)
                return (T)(object)new FolderStorage(u);
            return (T)GetServer(u);
        }

        /// <summary>
        /// The model storage on a stream: a stream to read is read at once, as it is closed before
        /// <see cref="IProjectStorage.Load"/>; a stream to write is written to.
        /// </summary>
        public static T GetStorage(Stream stream, string uri)
        {
            return (T)(object)new XmlModelStorage(stream, new Uri(uri));
        }

        private static IStorageServer GetServer(Uri uri)
        {
            switch (uri.Scheme)
            {
                case "ftp":
                    return new FtpServer(uri);
                case "ftps":
                    return new FtpsServer(uri);
                case "sftp":
                    return new SftpStorage(uri);
                case "http":
                case "https":
                    return new HttpsServer(uri);
            }
            if (uri.Scheme == MedapServer.UriScheme)
                return new MedapServer(uri);
            if (uri.Scheme == AzureBlobServer.UriScheme)
                return new AzureBlobServer(uri);
            throw new ArgumentException("No storage for the scheme " + uri.Scheme);
        }
    }
}
