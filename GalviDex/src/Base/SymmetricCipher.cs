/*
 * Turns a password into Base64 text and back with AES. The key is the SHA-256 hash of a fixed
 * text, so 32 bytes, and each Cipher call uses the fresh IV that Aes.Create makes, written in
 * front of the cipher text.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace GalviDex.Base
{
    /// <summary>
    /// Enciphers a stored password with AES under the program's key: a random IV, then the cipher
    /// text, in Base64.
    /// </summary>
    public static class SymmetricCipher
    {
        private static readonly byte[] Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("GalviDex.Base.SymmetricCipher"));

        public static string Cipher(string plainText)
        {
            using (var aes = Aes.Create())
            using (var encryptor = aes.CreateEncryptor(Key, aes.IV))
            {
                var plain = Encoding.UTF8.GetBytes(plainText);
                return Convert.ToBase64String(aes.IV.Concat(encryptor.TransformFinalBlock(plain, 0, plain.Length)).ToArray());
            }
        }

        public static string Decipher(string cipherText)
        {
            // The first 16 bytes are the IV that Cipher wrote and the rest is the cipher text, so
            // text not made by Cipher fails in Base64 decoding or at the final block.
            var data = Convert.FromBase64String(cipherText);
            using (var aes = Aes.Create())
            using (var decryptor = aes.CreateDecryptor(Key, data.Take(16).ToArray()))
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 16, data.Length - 16));
        }
    }
}
