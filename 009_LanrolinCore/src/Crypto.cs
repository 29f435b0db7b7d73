using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Lanrolin.Core
{
    /// <summary>
    /// AES string encryption with a shared secret. The result is Base64 of the random IV followed
    /// by the cipher text; the key is derived from the secret.
    /// </summary>
    public static class Crypto
    {
        private static readonly byte[] Salt = Encoding.ASCII.GetBytes("Lanrolin.Crypto");

        public static string EncryptStringAES(this string plainText, string sharedSecret)
        {
            if (string.IsNullOrEmpty(plainText)) return "";

            using (var aes = CreateAes(sharedSecret))
            using (var output = new MemoryStream())
            {
                output.Write(aes.IV, 0, aes.IV.Length);
                using (var crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] data = Encoding.UTF8.GetBytes(plainText);
                    crypto.Write(data, 0, data.Length);
                }
                return Convert.ToBase64String(output.ToArray());
            }
        }

        public static string DecryptStringAES(this string cipherText, string sharedSecret)
        {
            if (string.IsNullOrEmpty(cipherText)) return "";

            byte[] data = Convert.FromBase64String(cipherText);
            using (var aes = CreateAes(sharedSecret))
            {
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (var input = new MemoryStream(data, iv.Length, data.Length - iv.Length))
                using (var crypto = new CryptoStream(input, aes.CreateDecryptor(), CryptoStreamMode.Read))
                using (var reader = new StreamReader(crypto, Encoding.UTF8))
                    return reader.ReadToEnd();
            }
        }

        private static Aes CreateAes(string sharedSecret)
        {
            if (string.IsNullOrEmpty(sharedSecret)) throw new ArgumentNullException(nameof(sharedSecret));

            var aes = Aes.Create();
            using (var key = new Rfc2898DeriveBytes(sharedSecret, Salt, 1000))
                aes.Key = key.GetBytes(aes.KeySize / 8);
            aes.GenerateIV();
            return aes;
        }
    }
}
