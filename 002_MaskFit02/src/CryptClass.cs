/*
 * Turns a text into AES ciphertext in Base64 and back. The key and IV are derived from the
 * password with Rfc2898DeriveBytes, a fixed salt and 1000 iterations. Both directions build their
 * cipher through MakeAes, so the same password always gives the same key and IV, and the same text
 * always encrypts to the same Base64. Empty or null input returns an empty string without using
 * the cipher.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace MaskFit02
{
    /// <summary>
    /// Encrypts a text with a pass phrase (AES, key and IV derived from the phrase) into Base64,
    /// and back. Settings keeps the password in the settings file this way.
    /// </summary>
    public static class CryptClass
    {
        private static readonly byte[] Salt = Encoding.UTF8.GetBytes("MaskFit02.Settings");

        private static SymmetricAlgorithm MakeAes(string key)
        {
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes(key, Salt, 1000))
            {
                // The key and IV come from one derived byte stream: the first 32 bytes form the
                // 256-bit key and the next 16 form the IV. Swapping the two calls would change
                // both.
                aes.Key = deriveBytes.GetBytes(32);
                aes.IV = deriveBytes.GetBytes(16);
            }
            return aes;
        }

        public static string EncryptString(string sourceString, string password)
        {
            if (string.IsNullOrEmpty(sourceString))
            {
                return "";
            }
            using (SymmetricAlgorithm aes = MakeAes(password))
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                byte[] src = Encoding.UTF8.GetBytes(sourceString);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(src, 0, src.Length));
            }
        }

        public static string DecryptString(string sourceString, string password)
        {
            if (string.IsNullOrEmpty(sourceString))
            {
                return "";
            }
            using (SymmetricAlgorithm aes = MakeAes(password))
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
            {
                // Input that is not valid Base64 makes FromBase64String throw a FormatException.
                byte[] src = Convert.FromBase64String(sourceString);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(src, 0, src.Length));
            }
        }
    }
}
