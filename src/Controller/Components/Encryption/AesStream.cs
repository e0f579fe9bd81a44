using System;
using System.IO;
using System.Security.Cryptography;
using DE.Velmerix.UniConf.Gui.Controller.Proj;

namespace DE.Velmerix.UniConf.Gui.Controller.Components.Encryption
{
    /// <summary>
    /// AES with a key and IV derived from a password: the same password, strength and salt always
    /// give the same key, so a logger and the configurator agree on it.
    /// </summary>
    public static class AesStream
    {
        /// <summary>
        /// The salt when the caller gives none.
        /// </summary>
        private static readonly byte[] defaultSalt = { 0x53, 0x6F, 0x6C, 0x76, 0x69, 0x54, 0x6F, 0x2E };

        /// <summary>
        /// Key of 16, 24 or 32 bytes for Low, Medium or High (16 for None) and an IV of 16 bytes,
        /// derived from the password by PBKDF2.
        /// </summary>
        public static void DoHash(eEncryptionStrength strength, string pwd, byte[] salt, out byte[] key, out byte[] iv)
        {
            int keyLength = strength == eEncryptionStrength.High ? 32 : strength == eEncryptionStrength.Medium ? 24 : 16;
            using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(pwd ?? string.Empty, salt ?? defaultSalt, 1000))
            {
                key = kdf.GetBytes(keyLength);
                iv = kdf.GetBytes(16);
            }
        }

        /// <summary>
        /// A stream that encrypts into, or decrypts from, <paramref name="inner"/>.
        /// </summary>
        internal static Stream Create(Stream inner, eEncryptionStrength strength, string pwd, byte[] salt, CryptoStreamMode mode)
        {
            DoHash(strength, pwd, salt, out byte[] key, out byte[] iv);
            using (Aes aes = Aes.Create())
            {
                ICryptoTransform transform = mode == CryptoStreamMode.Write ? aes.CreateEncryptor(key, iv) : aes.CreateDecryptor(key, iv);
                return new CryptoStream(inner, transform, mode);
            }
        }
    }
}
