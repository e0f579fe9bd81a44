/*
 * Checks that StorageFactory picks the server or storage class from the URI scheme, and that a
 * server's location follows a changed port. http and https map to the same HttpsServer class and
 * differ only in IsEncrypted, while an unknown scheme throws ArgumentException.
 */
using System;

using DE.Velmerix.UniConf.Base.Storage;
using DE.Velmerix.UniConf.Base.Storage.Implementation;
using DE.Velmerix.UniConf.Base.Storage.Implementation.DataStorage;

using Xunit;

namespace DE.Velmerix.UniConf.Gui.Tests.Base
{
    /// <summary>
    /// The server a transport target's URI stands for.
    /// </summary>
    public class StorageFactoryTests
    {
        [Fact]
        public void SchemeChoosesTheServer()
        {
            Assert.IsType<FtpServer>(StorageFactory<IStorageServer>.GetStorage("ftp://h/"));
            Assert.IsType<FtpsServer>(StorageFactory<IStorageServer>.GetStorage("ftps://h/"));
            Assert.IsType<SftpStorage>(StorageFactory<IStorageServer>.GetStorage("sftp://h/"));
            Assert.True(StorageFactory<IStorageServer>.GetStorage("https://h/") is HttpsServer { IsEncrypted: true });
            Assert.True(StorageFactory<IStorageServer>.GetStorage("http://h/") is HttpsServer { IsEncrypted: false });
            Assert.IsType<MedapServer>(StorageFactory<IStorageServer>.GetStorage(MedapServer.UriScheme + "://h/"));
            // Blob and folder targets are requested as IDataStorage, not IStorageServer.
            Assert.IsType<AzureBlobServer>(StorageFactory<IDataStorage>.GetStorage("azure://account/container/"));
            // The four slashes leave the host empty and start an absolute path.
            Assert.IsType<FolderStorage>(StorageFactory<IDataStorage>.GetStorage("velmerix.file:////tmp/upload"));
            Assert.Throws<ArgumentException>(() => StorageFactory<IStorageServer>.GetStorage("gopher://h/"));
        }

        [Fact]
        public void LocationFollowsThePort()
        {
            IStorageServer server = StorageFactory<IStorageServer>.GetStorage("sftp://user:pw@10.0.0.1/LOGGER/");
            // With no port in the URI, sftp gets its standard port 22, and the user name comes
            // from the URI's user info.
            Assert.Equal(22u, server.Port);
            Assert.Equal("user", server.UserName);
            // Setting Port changes the location's port and keeps the path /LOGGER/; Port is
            // unsigned while Location.Port is an int.
            server.Port = 2222;
            Assert.Equal(2222, server.Location.Port);
            Assert.Equal("/LOGGER/", server.Location.AbsolutePath);
        }
    }
}
