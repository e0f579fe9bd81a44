using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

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
            string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(root);
            int port = GetFreePort();
            Process server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                string.Format("-m pyftpdlib -i 127.0.0.1 -p {0} -d \"{1}\" -w -u user -P pw", port, root))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            try
            {
                server.OutputDataReceived += (s, e) => { };
                server.ErrorDataReceived += (s, e) => { };
                server.BeginOutputReadLine();
                server.BeginErrorReadLine();
                WaitForPort(port);
                UC2P1130101 logger = new UC2P1130101 { SerNo = "1001-CAN2L" };
                using (IStorageAccessor acc = StorageAccessor.CreateStorageAccessor(new Uri(string.Format("ftp://user:pw@127.0.0.1:{0}/LOGGERS/", port))))
                {
                    Assert.True(acc.Prepare(logger));
                    Assert.True(acc.Write(logger, new MemoryStream(Content), ConfigurationType.Rec09, false, true));
                }
                Assert.Equal(Content, File.ReadAllBytes(Path.Combine(root, "LOGGERS", "1001-CAN2L", "delayed", "MEASURE.CFG")));
                Assert.True(Directory.Exists(Path.Combine(root, "LOGGERS", "1001-CAN2L", "immediate")));
                Assert.True(Directory.Exists(Path.Combine(root, "LOGGERS", "repository")));
            }
            finally
            {
                server.Kill();
                server.WaitForExit();
                server.Dispose();
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void FolderWritesImmediateFile()
        {
            string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                UC2P1130101 logger = new UC2P1130101 { SerNo = "1001-CAN2L" };
                using (IStorageAccessor acc = StorageAccessor.CreateStorageAccessor(new Uri("velmerix.file:///" + root)))
                {
                    Assert.True(acc.Prepare(logger));
                    Assert.True(acc.Write(logger, new MemoryStream(Content), ConfigurationType.Rec09, true, true));
                }
                Assert.Equal(Content, File.ReadAllBytes(Path.Combine(root, "1001-CAN2L", "immediate", "MEASURE.CFG")));
            }
            finally
            {
                if (Directory.Exists(root))
                    Directory.Delete(root, true);
            }
        }

        private static int GetFreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static void WaitForPort(int port)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (true)
            {
                try
                {
                    using (TcpClient client = new TcpClient())
                    {
                        client.Connect(IPAddress.Loopback, port);
                        return;
                    }
                }
                catch (SocketException)
                {
                    if (DateTime.Now > end)
                        throw;
                    Thread.Sleep(100);
                }
            }
        }
    }
}
