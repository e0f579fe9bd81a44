// Stand-in for the remote conversion service (DNV): keeps per user the conversion state that the client's START / STOP / FINALIZE lines set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DnvServer
{
    /// <summary>
    /// The conversion service on 127.0.0.1, with the protocol of the client (ServiceAccessor): one
    /// UTF-8 line per request ("START user", "STOP user", "FINALIZE user serial..."), one line
    /// per answer ("OK" or "ERR reason").
    /// </summary>
    public class DnvService
    {
        private readonly object sync = new object();
        private readonly Dictionary<string, bool> running = new Dictionary<string, bool>();
        private readonly Dictionary<string, List<string>> finalized = new Dictionary<string, List<string>>();
        private TcpListener listener;

        /// <summary>
        /// Starts listening; port 0 takes any free port. Returns the bound port.
        /// </summary>
        public int Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            listener.Stop();
        }

        /// <summary>
        /// Whether the user's conversion is running.
        /// </summary>
        public bool IsRunning(string user)
        {
            lock (sync)
                return running.TryGetValue(user, out bool on) && on;
        }

        /// <summary>
        /// The serials the user has finalized so far, in order.
        /// </summary>
        public IList<string> Finalized(string user)
        {
            lock (sync)
                return finalized.TryGetValue(user, out List<string> serials) ? new List<string>(serials) : new List<string>();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // The listener was stopped.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Serve(TcpClient client)
        {
            var encoding = new UTF8Encoding(false);
            try
            {
                using (client)
                using (var reader = new StreamReader(client.GetStream(), encoding))
                using (var writer = new StreamWriter(client.GetStream(), encoding) { NewLine = "\n", AutoFlush = true })
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                        writer.WriteLine(Answer(line));
                }
            }
            catch (IOException)
            {
                // The client went away.
            }
        }

        /// <summary>
        /// The answer line to one request line.
        /// </summary>
        private string Answer(string line)
        {
            string[] parts = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
                return "ERR empty request";
            if (parts.Length < 2)
                return "ERR no user";
            string user = parts[1];
            lock (sync)
            {
                switch (parts[0].ToUpperInvariant())
                {
                    case "START":
                        if (IsRunning(user))
                            return "ERR already running";
                        running[user] = true;
                        return "OK";
                    case "STOP":
                        if (!IsRunning(user))
                            return "ERR not running";
                        running[user] = false;
                        return "OK";
                    case "FINALIZE":
                        if (!finalized.ContainsKey(user))
                            finalized[user] = new List<string>();
                        for (int i = 2; i < parts.Length; i++)
                            finalized[user].Add(parts[i]);
                        return "OK";
                    default:
                        return "ERR unknown command " + parts[0];
                }
            }
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 7000;
            var service = new DnvService();
            port = service.Start(port);
            Console.WriteLine("DnvServer listening on 127.0.0.1:" + port + " (Enter stops it)");
            // Without a console (input at its end) the server runs until the process is killed.
            if (Console.ReadLine() == null)
                Thread.Sleep(Timeout.Infinite);
            service.Stop();
        }
    }
}
