using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Elvirix.Helpers
{
    public static class CryptoHelpers
    {
        // The app's own AES-256 key.
        private static readonly byte[] Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("Elvirix app secure storage key"));

        /// <summary>
        /// AES-CBC under the app's key with a fresh IV; Base64 of the IV followed by the cipher text.
        /// </summary>
        public static string EncryptString(string plainText)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = Key;
                using (var encryptor = aes.CreateEncryptor())
                {
                    var plain = Encoding.UTF8.GetBytes(plainText);
                    var cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                    return Convert.ToBase64String(aes.IV.Concat(cipher).ToArray());
                }
            }
        }
    }
}
