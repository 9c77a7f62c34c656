/*
 * Encrypts and decrypts strings with AES, using the same static key and IV in both directions so
 * that Decrypt reverses Encrypt. Encrypt turns UTF-8 text into ciphertext and returns it as
 * Base64, and Decrypt takes that Base64 back to UTF-8 text.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;

namespace Brinofen
{
    public static class EncryptionUtils
    {
        // placeholder key and IV
        private static readonly byte[] Key = new byte[16];

        /// <summary>
        /// The IV has to be 16 bytes to match the AES block size, and a 16-byte key selects
        /// AES-128.
        /// </summary>
        private static readonly byte[] Iv = new byte[16];

        public static string Encrypt(string text)
        {
            using var aes = Aes.Create();
            aes.Key = Key;
            aes.IV = Iv;

            // PKCS7 always adds padding, so the ciphertext length is the next multiple of 16 above
            // the UTF-8 byte count: 5 bytes become 16, and 16 bytes become 32.
            aes.Padding = PaddingMode.PKCS7;

            var encryptor = aes.CreateEncryptor();

            using var ms = new MemoryStream();
            using var cryptoStream = new CryptoStream(ms, encryptor, CryptoStreamMode.Write);
            
            byte[] plainBytes = Encoding.UTF8.GetBytes(text);
            cryptoStream.Write(plainBytes, 0, plainBytes.Length);
            // FlushFinalBlock writes the padded last block; without it, ms.ToArray would be
            // missing the final bytes.
            cryptoStream.FlushFinalBlock();
          
            return Convert.ToBase64String(ms.ToArray());
        }

        public static string Decrypt(string encryptedText)
        {
            // Input that is not valid Base64 throws FormatException here, before any decryption
            // starts.
            var cipherBytes = Convert.FromBase64String(encryptedText);

            using var aes = Aes.Create();
            aes.Key = Key;
            aes.IV = Iv;

            aes.Padding = PaddingMode.PKCS7;

            var decryptor = aes.CreateDecryptor();

            using var ms = new MemoryStream(cipherBytes);
            using var cryptoStream = new CryptoStream(ms, decryptor, CryptoStreamMode.Read);
            using var output = new MemoryStream();

            cryptoStream.CopyTo(output);
            byte[] plainBytes = output.ToArray();
            return Encoding.UTF8.GetString(plainBytes);
        }
    }
}
