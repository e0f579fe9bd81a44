/*
 * Runs a pyftpdlib FTP server as a child python3 process for the time of a test. The constructor
 * makes a random temporary root, asks the system for a free loopback port, starts the server on it
 * and blocks until the port accepts connections. Dispose stops the process and then deletes the
 * root.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace DE.Velmerix.UniConf.Gui.Tests
{
    /// <summary>
    /// A local FTP server (pyftpdlib, user "user", password "pw") on a free port of 127.0.0.1,
    /// serving a fresh temporary folder for the time of a test.
    /// </summary>
    public sealed class LocalFtpServer : IDisposable
    {
        private readonly Process server;

        public LocalFtpServer()
        {
            Root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            // Port 0 lets the system pick a free port; the listener is stopped right away so the
            // server can bind that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                string.Format("-m pyftpdlib -i 127.0.0.1 -p {0} -d \"{1}\" -w -u user -P pw", Port, Root))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            // The redirected output and error are read and dropped, so a full pipe cannot stall
            // the server.
            server.OutputDataReceived += (s, e) => { };
            server.ErrorDataReceived += (s, e) => { };
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();
            WaitForPort();
        }

        /// <summary>
        /// The folder the server serves.
        /// </summary>
        public string Root { get; }

        public int Port { get; }

        private void WaitForPort()
        {
            // Polls every 100 ms for up to 10 seconds; after that the last SocketException is
            // rethrown.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (true)
            {
                try
                {
                    using (TcpClient client = new TcpClient())
                    {
                        client.Connect(IPAddress.Loopback, Port);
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

        public void Dispose()
        {
            server.Kill();
            // Waits for the process to end before the root is deleted, so the server no longer
            // uses the folder.
            server.WaitForExit();
            server.Dispose();
            Directory.Delete(Root, true);
        }
    }
}
