using System;
using DE.Velmerix.UniConf.Gui.Controller.Components.Encryption;
using DE.Velmerix.UniConf.Gui.Controller.Proj;

namespace DE.Velmerix.UniConf.Gui.Controller.Components
{
    /// <summary>
    /// What formatting an encrypted card needs: the logger's serial number and its AES key and
    /// IV, passed on as one text ("serial;key;iv", key and IV in Base64).
    /// </summary>
    public class FormatProtectedInfo
    {
        public string SerialNumber { get; private set; }
        public byte[] Key { get; private set; }
        public byte[] IV { get; private set; }

        /// <summary>
        /// The key and IV that <see cref="AesStream.DoHash"/> derives from the password.
        /// </summary>
        public static FormatProtectedInfo FromCredentials(string serial, string pwd, eEncryptionStrength strength)
        {
            AesStream.DoHash(strength, pwd, null, out byte[] key, out byte[] iv);
            return new FormatProtectedInfo { SerialNumber = serial, Key = key, IV = iv };
        }

        public string Serialize()
        {
            return string.Join(";", SerialNumber, Convert.ToBase64String(Key), Convert.ToBase64String(IV));
        }

        /// <summary>
        /// False, with a null result, for text that is not a serialised info (such as "").
        /// </summary>
        public static bool TryDeserialize(string text, out FormatProtectedInfo info)
        {
            info = null;
            string[] parts = (text ?? string.Empty).Split(';');
            if (parts.Length != 3)
                return false;
            try
            {
                info = new FormatProtectedInfo { SerialNumber = parts[0], Key = Convert.FromBase64String(parts[1]), IV = Convert.FromBase64String(parts[2]) };
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }
    }
}
