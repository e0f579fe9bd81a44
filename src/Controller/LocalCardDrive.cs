using System;
using System.IO;
using System.Linq;
using DE.Velmerix.UniConf.Base.Storage;
using DE.Velmerix.UniConf.Base.Storage.Implementation.DataStorage;
using DE.Velmerix.UniConf.Gui.Controller.Components;

namespace DE.Velmerix.UniConf.Gui.Controller
{
    /// <summary>
    /// A logger's memory card in a card reader of this computer (a card folder, see
    /// <see cref="DataStorage.MemoryCard"/>). The Container values are in KiB.
    /// </summary>
    public class LocalCardDrive : ICardAccessor
    {
        private string path;

        #region ICardAccessor

        public long AvailableContainer => (Capacity - Used) / 1024;

        /// <summary>
        /// The size the card was formatted to, else the size of its drive.
        /// </summary>
        public long Capacity =>
            DataStorage.MemoryCard.ReadInfo(path).TryGetValue(DataStorage.MemoryCard.SizeKey, out string size) && long.TryParse(size, out long bytes) && bytes > 0
                ? bytes
                : new DriveInfo(Path.GetPathRoot(Path.GetFullPath(path))).TotalSize;

        public long CapacityContainer => Capacity / 1024;

        /// <summary>
        /// The logger the card was formatted for; empty for none. Throws when the card cannot be
        /// read.
        /// </summary>
        public string LoggerSerNo
        {
            get
            {
                if (!Directory.Exists(path))
                    throw new DirectoryNotFoundException(path);
                DataStorage.MemoryCard.ReadInfo(path).TryGetValue(DataStorage.MemoryCard.SerialNoKey, out string serial);
                return serial ?? string.Empty;
            }
        }

        /// <summary>
        /// Bytes of all files on the card.
        /// </summary>
        public long Used => Directory.GetFiles(path, "*", SearchOption.AllDirectories).Sum(f => new FileInfo(f).Length);

        /// <summary>
        /// Selects the card folder of a <c>velmerix.file</c> URI; false when there is none.
        /// </summary>
        public bool Select(Uri uri)
        {
            path = FolderStorage.GetPath(uri.OriginalString);
            return Directory.Exists(path);
        }

        public void WriteAll(Uri targetDir, bool includeConfigs)
        {
            WriteAll(targetDir, includeConfigs, false);
        }

        public void WriteAll(Uri targetDir, bool includeConfigs, bool repositoryOnly)
        {
            WriteAll(targetDir, includeConfigs, repositoryOnly, false, false, false);
        }

        /// <summary>
        /// Copies the card's files to the folder, the configuration files (*.CFG, CARD.INF) only
        /// with <paramref name="includeConfigs"/>; <paramref name="eraseAfterRead"/> deletes the
        /// data files copied. The other flags change nothing for a card folder.
        /// </summary>
        public void WriteAll(Uri targetDir, bool includeConfigs, bool repositoryOnly, bool useSA, bool secOrder, bool eraseAfterRead)
        {
            string target = FolderStorage.GetPath(targetDir.OriginalString);
            Directory.CreateDirectory(target);
            foreach (string file in Directory.GetFiles(path))
            {
                string name = Path.GetFileName(file);
                bool config = name == DataStorage.MemoryCard.InfoFileName || name.Contains(".CFG");
                if (config && !includeConfigs)
                    continue;
                File.Copy(file, Path.Combine(target, name), true);
                if (eraseAfterRead && !config)
                    File.Delete(file);
            }
        }

        #endregion

        /// <summary>
        /// <see cref="LoggerSerNo"/> in the form the project keys loggers by (trimmed, upper case).
        /// </summary>
        public string LoggerSerNoCorr => LoggerSerNo.Trim().ToUpperInvariant();

        public void Dispose()
        {
            path = null;
        }
    }
}
