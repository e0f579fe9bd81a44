using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using DE.Velmerix.UniConf.Base.Storage.Implementation.DataStorage;
using DE.Velmerix.UniConf.Base.Storage.Implementation.LoggerConfig;

namespace DE.Velmerix.UniConf.Base.Storage
{
    /// <summary>
    /// The data storages that are handled as a whole.
    /// </summary>
    public static class DataStorage
    {
        /// <summary>
        /// A logger's memory card in a card reader, a folder given by a <c>velmerix.file</c> URI.
        /// A formatted card holds CARD.INF ("Key=Value" lines: <see cref="SerialNoKey"/>, the
        /// logger the card was formatted for, empty for none; <see cref="SizeKey"/>, the size it was
        /// formatted to; <see cref="KeyCheckKey"/>, only on an encrypted card: a hash of the
        /// logger's key and IV), beside the configuration files the creators write
        /// (<see cref="Rec09Creator.CardFileName"/> and its "_meta",
        /// <see cref="TransportCreator.CardFileName"/>) and the recorded data.
        /// </summary>
        public static class MemoryCard
        {
            public const string InfoFileName = "CARD.INF";
            public const string SerialNoKey = "SerialNo";
            public const string SizeKey = "Size";
            public const string KeyCheckKey = "KeyCheck";

            /// <summary>
            /// Empties the card and makes it an unencrypted card of no logger. Returns
            /// <paramref name="ok"/>, <paramref name="badDrive"/> when there is no card folder,
            /// otherwise <paramref name="err"/>.
            /// </summary>
            public static int FormatCard(string uri, long size, int ok, int err, int badDrive)
            {
                return FormatCard(uri, size, string.Empty, null, null, ok, err, badDrive);
            }

            /// <summary>
            /// Empties the card and makes it the card of the logger <paramref name="serial"/>,
            /// encrypted with its key and IV (unencrypted where they are null).
            /// </summary>
            public static int FormatCard(string uri, long size, string serial, byte[] key, byte[] iv, int ok, int err, int badDrive)
            {
                string path = FolderStorage.GetPath(uri);
                if (!Directory.Exists(path))
                    return badDrive;
                try
                {
                    foreach (string dir in Directory.GetDirectories(path))
                        Directory.Delete(dir, true);
                    foreach (string file in Directory.GetFiles(path))
                        File.Delete(file);
                    List<string> lines = new List<string>
                    {
                        SerialNoKey + "=" + serial,
                        SizeKey + "=" + size.ToString(CultureInfo.InvariantCulture)
                    };
                    if (key != null && iv != null)
                        lines.Add(KeyCheckKey + "=" + KeyCheck(key, iv));
                    File.WriteAllLines(Path.Combine(path, InfoFileName), lines);
                    return ok;
                }
                catch (IOException)
                {
                    return err;
                }
                catch (UnauthorizedAccessException)
                {
                    return err;
                }
            }

            /// <summary>
            /// Prepares the card for a new measurement configuration: the old one is removed.
            /// <paramref name="askKey"/> gets the serial number on the card (null for none) and
            /// answers (0, key, IV) for a logger whose key it knows; an encrypted card is only
            /// initialised with its own key. False when there is no card or the key does not fit.
            /// </summary>
            public static bool InitCard(string uri, Func<string, Tuple<int, byte[], byte[]>> askKey)
            {
                string path = FolderStorage.GetPath(uri);
                if (!Directory.Exists(path))
                    return false;
                Dictionary<string, string> info = ReadInfo(path);
                info.TryGetValue(SerialNoKey, out string serial);
                Tuple<int, byte[], byte[]> answer = askKey(serial);
                if (info.TryGetValue(KeyCheckKey, out string check)
                    && (answer.Item1 != 0 || KeyCheck(answer.Item2, answer.Item3) != check))
                    return false;
                File.Delete(Path.Combine(path, Rec09Creator.CardFileName));
                File.Delete(Path.Combine(path, Rec09Creator.CardFileName + "_meta"));
                return true;
            }

            /// <summary>
            /// The lines of the card's CARD.INF; empty for an unformatted card.
            /// </summary>
            public static Dictionary<string, string> ReadInfo(string path)
            {
                string file = Path.Combine(path, InfoFileName);
                if (!File.Exists(file))
                    return new Dictionary<string, string>();
                return File.ReadAllLines(file)
                    .Where(l => l.Contains("="))
                    .ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
            }

            private static string KeyCheck(byte[] key, byte[] iv)
            {
                using (SHA256 sha = SHA256.Create())
                    return BitConverter.ToString(sha.ComputeHash(key.Concat(iv).ToArray()), 0, 8).Replace("-", string.Empty);
            }
        }
    }
}
