using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Net.Sockets;
using System.Text;

using DE.Velmerix.UniConf.Base.Model;

namespace DE.Velmerix.UniConf.Base.Storage.Implementation.DataConversion
{
    /// <summary>
    /// Client of the remote conversion service (DNV) at <c>velmerix.dnv://user@host:port/</c>.
    /// Protocol: one TCP connection per accessor (opened in the constructor); each request is one
    /// UTF-8 text line ending in "\n", each answer one line:
    /// <code>
    /// START &lt;user&gt;                        starts the user's conversion
    /// STOP &lt;user&gt;                         stops it
    /// FINALIZE &lt;user&gt; &lt;serial&gt; &lt;serial&gt;...  reports the loggers whose data is complete
    /// </code>
    /// The answer is "OK" or "ERR &lt;reason&gt;". Connecting, sending and receiving time out after
    /// 5 seconds.
    /// </summary>
    public class ServiceAccessor : IDisposable
    {
        private const string UriScheme = "velmerix.dnv";

        private const int Timeout = 5000;

        private readonly string user;
        private readonly TcpClient client;
        private readonly StreamReader reader;
        private readonly StreamWriter writer;

        /// <summary>
        /// Connects to the service; throws ArgumentException for a URI of another scheme.
        /// </summary>
        public ServiceAccessor(Uri uri)
        {
            if (uri.Scheme != UriScheme)
                throw new ArgumentException("Not a " + UriScheme + " URI: " + uri, "uri");
            user = Uri.UnescapeDataString(uri.UserInfo);
            client = new TcpClient { ReceiveTimeout = Timeout, SendTimeout = Timeout };
            if (!client.ConnectAsync(uri.Host, uri.Port).Wait(Timeout))
            {
                client.Close();
                throw new TimeoutException("No connection to " + uri.Host + ":" + uri.Port);
            }
            var encoding = new UTF8Encoding(false);
            NetworkStream stream = client.GetStream();
            reader = new StreamReader(stream, encoding);
            writer = new StreamWriter(stream, encoding) { NewLine = "\n", AutoFlush = true };
        }

        public bool StartConversion()
        {
            return Request("START " + user);
        }

        public bool StopConversion()
        {
            return Request("STOP " + user);
        }

        /// <summary>
        /// Tells the service that the data of the loggers is complete.
        /// </summary>
        public bool Finalize(Collection<IDataLogger> loggers)
        {
            var line = new StringBuilder("FINALIZE " + user);
            foreach (IDataLogger logger in loggers)
                line.Append(' ').Append(logger.SerNo);
            return Request(line.ToString());
        }

        public void Dispose()
        {
            reader.Dispose();
            writer.Dispose();
            client.Close();
        }

        /// <summary>
        /// Sends one request line; true when the answer is "OK".
        /// </summary>
        private bool Request(string line)
        {
            writer.WriteLine(line);
            return reader.ReadLine() == "OK";
        }
    }
}
