using System;
using System.IO;

namespace DE.Velmerix.UniConf.Gui.Tests
{
    /// <summary>
    /// A fresh copy of the sample simulated loggers (stubs/devices) in a temporary SIMLOGGER_DIR,
    /// for the time of a test.
    /// </summary>
    public sealed class SimLoggers : IDisposable
    {
        private readonly string previous = Environment.GetEnvironmentVariable("SIMLOGGER_DIR");

        public SimLoggers()
        {
            Root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs", "devices")))
                dir = Path.GetDirectoryName(dir);
            foreach (string device in Directory.GetDirectories(Path.Combine(dir, "stubs", "devices")))
            {
                string target = Path.Combine(Root, Path.GetFileName(device));
                Directory.CreateDirectory(target);
                foreach (string file in Directory.GetFiles(device))
                    File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
            }
            Environment.SetEnvironmentVariable("SIMLOGGER_DIR", Root);
        }

        public string Root { get; }

        /// <summary>
        /// The memory card of the logger on the port.
        /// </summary>
        public string Card(string port) => Path.Combine(Root, port, "card");

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("SIMLOGGER_DIR", previous);
            Directory.Delete(Root, true);
        }
    }
}
