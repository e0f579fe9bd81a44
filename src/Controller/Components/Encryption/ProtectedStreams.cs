using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using DE.Velmerix.UniConf.Gui.Controller.Proj;

namespace DE.Velmerix.UniConf.Gui.Controller.Components.Encryption
{
    /// <summary>
    /// A file written or read through optional GZip compression and optional AES encryption. An
    /// encrypted file starts with a random 16-byte salt, followed by the AES data whose key comes
    /// from <see cref="AesStream.DoHash"/>.
    /// </summary>
    public abstract class ProtectedStream : Stream
    {
        protected const int SaltLength = 16;
        protected Stream inner;

        public override bool CanRead => inner.CanRead;
        public override bool CanSeek => false;
        public override bool CanWrite => inner.CanWrite;
        public override long Length => throw new NotSupportedException();

        public override long Position
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        public override void Flush() => inner.Flush();
        public override int Read(byte[] buffer, int offset, int count) => inner.Read(buffer, offset, count);
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
        public override void Write(byte[] buffer, int offset, int count) => inner.Write(buffer, offset, count);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                inner?.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Writes the file: encrypted when a password is given, compressed when asked.
    /// </summary>
    public class SaveToProtectedStream : ProtectedStream
    {
        public override bool CanRead => false;

        public SaveToProtectedStream(eEncryptionStrength strength, string file, string pwd, bool compress)
        {
            inner = File.Create(file);
            if (pwd != null)
            {
                byte[] salt = new byte[SaltLength];
                using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                    rng.GetBytes(salt);
                inner.Write(salt, 0, salt.Length);
                inner = AesStream.Create(inner, strength, pwd, salt, CryptoStreamMode.Write);
            }
            if (compress)
                inner = new GZipStream(inner, CompressionMode.Compress);
        }
    }

    /// <summary>
    /// Reads the file: decrypted when a password is given, decompressed when asked. A wrong
    /// password makes reading fail.
    /// </summary>
    public class LoadFromProtectedStream : ProtectedStream
    {
        public override bool CanWrite => false;

        public LoadFromProtectedStream(eEncryptionStrength strength, string file, string pwd, bool compress)
        {
            inner = File.OpenRead(file);
            if (pwd != null)
            {
                byte[] salt = new byte[SaltLength];
                if (inner.Read(salt, 0, salt.Length) != salt.Length)
                    throw new InvalidDataException("The file is too short to be encrypted.");
                inner = AesStream.Create(inner, strength, pwd, salt, CryptoStreamMode.Read);
            }
            if (compress)
                inner = new GZipStream(inner, CompressionMode.Decompress);
        }
    }
}
