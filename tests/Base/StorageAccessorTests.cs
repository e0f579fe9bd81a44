/*
 * Writes a configuration through StorageAccessor to a local FTP server and to a local folder, then
 * checks the resulting layout. Each logger gets a folder named after its serial number, with
 * delayed and immediate subfolders, and the FTP root also gets a repository folder.
 * ConfigurationType.Rec09 gives the file name MEASURE.CFG. The fourth Write argument chooses
 * immediate over delayed.
 */
using System;
using System.IO;

using DE.Velmerix.UniConf.Base.Model.DataLogger;
using DE.Velmerix.UniConf.Base.Storage;
using DE.Velmerix.UniConf.Base.Storage.Implementation;

using Xunit;

namespace DE.Velmerix.UniConf.Gui.Tests.Base
{
    /// <summary>
    /// Files for a logger land in the folder layout the loggers poll.
    /// </summary>
    public class StorageAccessorTests
    {
        private static readonly byte[] Content = { 1, 2, 3, 4, 5 };

        [Fact]
        public void FtpWritesDelayedFile()
        {
            using (LocalFtpServer ftp = new LocalFtpServer())
            {
                UC2P1130101 logger = new UC2P1130101 { SerNo = "1001-CAN2L" };
                using (IStorageAccessor acc = StorageAccessor.CreateStorageAccessor(new Uri(string.Format("ftp://user:pw@127.0.0.1:{0}/LOGGERS/", ftp.Port))))
                {
                    // Prepare runs before Write; on FTP it creates the whole layout checked below,
                    // including the immediate folder that stays empty here.
                    Assert.True(acc.Prepare(logger));
                    // false as the fourth argument puts the file under delayed; the last argument
                    // is true in both tests.
                    Assert.True(acc.Write(logger, new MemoryStream(Content), ConfigurationType.Rec09, false, true));
                }
                // The accessor is disposed before the server's root folder is read to check the
                // upload.
                Assert.Equal(Content, File.ReadAllBytes(Path.Combine(ftp.Root, "LOGGERS", "1001-CAN2L", "delayed", "MEASURE.CFG")));
                Assert.True(Directory.Exists(Path.Combine(ftp.Root, "LOGGERS", "1001-CAN2L", "immediate")));
                Assert.True(Directory.Exists(Path.Combine(ftp.Root, "LOGGERS", "repository")));
            }
        }

        [Fact]
        public void FolderWritesImmediateFile()
        {
            string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                UC2P1130101 logger = new UC2P1130101 { SerNo = "1001-CAN2L" };
                // The file scheme selects a folder target, and the root need not exist beforehand,
                // since it is never created here.
                using (IStorageAccessor acc = StorageAccessor.CreateStorageAccessor(new Uri("velmerix.file:///" + root)))
                {
                    Assert.True(acc.Prepare(logger));
                    // true as the fourth argument puts the file under immediate.
                    Assert.True(acc.Write(logger, new MemoryStream(Content), ConfigurationType.Rec09, true, true));
                }
                Assert.Equal(Content, File.ReadAllBytes(Path.Combine(root, "1001-CAN2L", "immediate", "MEASURE.CFG")));
            }
            finally
            {
                // The root is deleted only if the accessor got as far as creating it.
                if (Directory.Exists(root))
                    Directory.Delete(root, true);
            }
        }
    }
}
