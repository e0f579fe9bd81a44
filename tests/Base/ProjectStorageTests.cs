/*
 * Round-trips a Project through project storage. Loggers, configurations and transport targets
 * must come back as shared references, not copies. The file extension alone decides compression
 * and encryption. Card credentials built from a serial number and password must survive their text
 * form. RoundTrip writes through SaveToProtectedStream and reads through LoadFromProtectedStream,
 * and GetCompressEnc sets both flags from the name, so one helper covers plain, compressed and
 * encrypted files. Each test instance gets its own temporary folder, created in the constructor
 * and deleted with its contents in Dispose.
 */
using System;
using System.IO;

using DE.Velmerix.UniConf.Base.Interfaces;
using DE.Velmerix.UniConf.Base.Model;
using DE.Velmerix.UniConf.Base.Model.DataLogger;
using DE.Velmerix.UniConf.Base.Storage;
using DE.Velmerix.UniConf.Base.Storage.Implementation;
using DE.Velmerix.UniConf.Gui.Controller.Components;
using DE.Velmerix.UniConf.Gui.Controller.Components.Encryption;
using DE.Velmerix.UniConf.Gui.Controller.Proj;

using Xunit;

namespace DE.Velmerix.UniConf.Gui.Tests.Base
{
    /// <summary>
    /// Projects written and read as files: the model graph, compression and encryption by
    /// extension, and the credentials of encrypted cards.
    /// </summary>
    public class ProjectStorageTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public ProjectStorageTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private static Project MakeProject()
        {
            var recording = new RecordingConfiguration { Name = "Rec" };
            recording.AddInterface(new LoggerInterface { Name = "CAN1", InterfaceNumber = 1, HWInterface = new Can { BitRate = 500000 } });
            // The target comes from an FTP URI, so the reloaded project can be checked for an
            // FtpServer with the same location.
            var transport = new TransportConfiguration { Name = "Site", Target = StorageFactory<IStorageServer>.GetStorage("ftp://127.0.0.1:2121/LOGGER/") };
            var project = new Project { Name = "Fleet", Configuration = recording };
            project.AddTransportConfiguration(transport);
            // The same transport object is both listed and active, and after loading it must still
            // be one instance.
            project.ActiveTransportConfiguration = transport;
            // The first logger shares the project's recording configuration and transport; the
            // second carries only protection and a device password converted to MappedString.
            project.AddDataLogger(new UC2P1130101 { SerNo = "1001-CAN2L", Configuration = recording, Transport = transport });
            project.AddDataLogger(new UC3L1270404 { SerNo = "1002-UC3DL", IsProtected = true, DevicePassword = (MappedString)"secret1" });
            return project;
        }

        /// <summary>
        /// Writes and reads the project the way the transport export and import do.
        /// </summary>
        private Project RoundTrip(Project project, string file, string writePwd, string readPwd)
        {
            // Both flags come from the extension with .vtc as the base, and a password is passed
            // only when encryption is on, so plain files ignore writePwd and readPwd.
            LoadSaveHelper.GetCompressEnc(file, ".vtc", out bool compress, out bool encrypt);
            // The write stream is disposed before reading starts, so the file is complete when it
            // is opened again.
            using (var s = new SaveToProtectedStream(eEncryptionStrength.High, file, encrypt ? writePwd : null, compress))
                Assert.True(StorageFactory<IProjectStorage>.GetStorage(s, new Uri(file).ToString()).Write(project));
            IProjectStorage storage;
            using (var s = new LoadFromProtectedStream(eEncryptionStrength.High, file, encrypt ? readPwd : null, compress))
                storage = StorageFactory<IProjectStorage>.GetStorage(s, new Uri(file).ToString());
            return storage.Load();
        }

        [Fact]
        public void ProjectKeepsLoggersConfigurationsAndTheirLinks()
        {
            // A plain .vtc file, so neither password is used.
            Project p = RoundTrip(MakeProject(), Path.Combine(dir, "p.vtc"), null, null);

            Assert.Equal("Fleet", p.Name);
            Assert.Equal(2, p.DataLogger.Count);
            var uc2 = Assert.IsType<UC2P1130101>(p.DataLogger[0]);
            var uc3 = Assert.IsType<UC3L1270404>(p.DataLogger[1]);
            // Assert.Same checks references: the loaded logger points back to the loaded project
            // and to the very configuration and transport objects the project holds.
            Assert.Same(p, uc2.Project);
            Assert.Same(p.Configuration, uc2.Configuration);
            Assert.Equal("Rec", uc2.Configuration.Name);
            Assert.Same(p.TransportConfigurations[0], uc2.Transport);
            Assert.Same(p.ActiveTransportConfiguration, uc2.Transport);
            // The only transport configuration is expected to carry Id 1 after loading.
            Assert.Equal(1u, uc2.Transport.Id);
            var ftp = Assert.IsType<FtpServer>(uc2.Transport.Target);
            Assert.Equal("ftp://127.0.0.1:2121/LOGGER/", ftp.Location.ToString());
            Assert.True(uc3.IsProtected);
            // The device password converts back to the same plain text it was given.
            Assert.Equal("secret1", (string)uc3.DevicePassword);
        }

        [Fact]
        public void EncryptedFileOpensOnlyWithItsPassword()
        {
            string file = Path.Combine(dir, "p.vtce");
            Assert.Equal("Fleet", RoundTrip(MakeProject(), file, "pw", "pw").Name);
            // Byte 16 of the encrypted file must not be '<', so the stored content at that offset
            // does not begin as readable markup.
            Assert.NotEqual((byte)'<', File.ReadAllBytes(file)[16]);
            // This call rewrites the file with pw and then reads it with another password, which
            // must throw; any exception type is accepted.
            Assert.ThrowsAny<Exception>(() => RoundTrip(MakeProject(), file, "pw", "wrong"));
        }

        [Fact]
        public void ExtensionDecidesCompressionAndEncryption()
        {
            // A .vtc name is accepted with neither compression nor encryption.
            Assert.True(LoadSaveHelper.GetCompressEnc("a.vtc", ".vtc", out bool c, out bool e));
            Assert.False(c || e);
            // The extension compares ignoring case, and .VTCZ means compressed but not encrypted.
            LoadSaveHelper.GetCompressEnc("a.VTCZ", ".vtc", out c, out e);
            Assert.True(c && !e);
            // .vtce sets both flags, so an encrypted file is also compressed.
            LoadSaveHelper.GetCompressEnc("a.vtce", ".vtc", out c, out e);
            Assert.True(c && e);
            // A random name whose extension is no .vtc variant is still accepted, with both flags
            // off.
            Assert.True(LoadSaveHelper.GetCompressEnc(Path.GetRandomFileName(), ".vtc", out c, out e));
            Assert.False(c || e);
            // An empty name makes the method return false.
            Assert.False(LoadSaveHelper.GetCompressEnc("", ".vtc", out c, out e));
        }

        [Fact]
        public void CardCredentialsSurviveTheirTextForm()
        {
            // Medium strength gives a 24-byte key (192 bits) and a 16-byte IV, the AES block size.
            var info = FormatProtectedInfo.FromCredentials("1002-UC3DL", "secret1", eEncryptionStrength.Medium);
            Assert.Equal(24, info.Key.Length);
            Assert.Equal(16, info.IV.Length);
            // Serialize gives the text form, and TryDeserialize restores the serial number and key
            // from it.
            Assert.True(FormatProtectedInfo.TryDeserialize(info.Serialize(), out var back));
            Assert.Equal("1002-UC3DL", back.SerialNumber);
            Assert.Equal(info.Key, back.Key);
            // DoHash with the same password and strength and a null third argument yields the same
            // key, so here the key depends on the password alone and not on the serial number.
            AesStream.DoHash(eEncryptionStrength.Medium, "secret1", null, out byte[] key, out byte[] iv);
            Assert.Equal(key, back.Key);
            // An empty string is rejected with false and does not throw.
            Assert.False(FormatProtectedInfo.TryDeserialize(string.Empty, out back));
        }
    }
}
