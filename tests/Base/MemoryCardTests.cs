/*
 * Exercises DataStorage.MemoryCard and LocalCardDrive on a temporary folder used as a card.
 * Formatting removes recordings and stores the serial number and capacity. Initialising an
 * encrypted card passes its serial number to a callback and succeeds only with the key and IV
 * given at formatting. Only then does it remove old configuration files. A missing folder makes
 * formatting return 3 and the drive refuse selection.
 */
using System;
using System.IO;

using DE.Velmerix.UniConf.Base.Storage;
using DE.Velmerix.UniConf.Gui.Controller;

using Xunit;

namespace DE.Velmerix.UniConf.Gui.Tests.Base
{
    /// <summary>
    /// Formatting and initialising a card folder, and reading it in the card reader.
    /// </summary>
    public class MemoryCardTests : IDisposable
    {
        private readonly string card = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        public void Dispose() => Directory.Delete(card, true);

        [Fact]
        public void EncryptedCardNeedsItsLoggersKey()
        {
            string uri = "velmerix.file:///" + card;
            File.WriteAllText(Path.Combine(card, "RECORD00.VELMERIX"), "data");
            byte[] key = { 1, 2, 3 }, iv = { 4, 5, 6 };
            // For this format with a serial number, key and IV the result is 1, against 3 for the
            // missing folder below.
            Assert.Equal(1, DataStorage.MemoryCard.FormatCard(uri, 1 << 20, "1001-CAN2L", key, iv, 1, 2, 3));
            Assert.False(File.Exists(Path.Combine(card, "RECORD00.VELMERIX")));
            File.WriteAllText(Path.Combine(card, "MEASURE.CFG"), "old");

            string asked = null;
            // The callback receives the card's serial number; returning the right key with a wrong
            // IV still fails.
            Assert.False(DataStorage.MemoryCard.InitCard(uri, s => { asked = s; return Tuple.Create(0, key, new byte[] { 0 }); }));
            Assert.Equal("1001-CAN2L", asked);
            // A result of -1 with no key also fails, and MEASURE.CFG stays in place after both
            // failures.
            Assert.False(DataStorage.MemoryCard.InitCard(uri, s => Tuple.Create(-1, (byte[])null, (byte[])null)));
            Assert.True(File.Exists(Path.Combine(card, "MEASURE.CFG")));
            // With the key and IV used at formatting, initialisation succeeds and MEASURE.CFG is
            // removed.
            Assert.True(DataStorage.MemoryCard.InitCard(uri, s => Tuple.Create(0, key, iv)));
            Assert.False(File.Exists(Path.Combine(card, "MEASURE.CFG")));

            using (LocalCardDrive drive = new LocalCardDrive())
            {
                // The drive reads back the serial number and the capacity of 1 << 20 = 1048576
                // bytes written by FormatCard.
                Assert.True(drive.Select(new Uri(uri)));
                Assert.Equal("1001-CAN2L", drive.LoggerSerNoCorr);
                Assert.Equal(1 << 20, drive.Capacity);
            }
        }

        [Fact]
        public void MissingCardIsABadDrive()
        {
            string uri = "velmerix.file:///" + Path.Combine(card, "none");
            // The overload without serial number, key and IV also reports 3 for a missing folder.
            Assert.Equal(3, DataStorage.MemoryCard.FormatCard(uri, 0, 1, 2, 3));
            Assert.False(DataStorage.MemoryCard.InitCard(uri, s => Tuple.Create(-1, (byte[])null, (byte[])null)));
            using (LocalCardDrive drive = new LocalCardDrive())
            {
                Assert.False(drive.Select(new Uri(uri)));
                // After a failed selection, reading the serial number throws
                // DirectoryNotFoundException instead of returning a value.
                Assert.Throws<DirectoryNotFoundException>(() => drive.LoggerSerNoCorr);
            }
        }
    }
}
