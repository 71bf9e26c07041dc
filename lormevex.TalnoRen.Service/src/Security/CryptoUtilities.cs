using lormevex.TalnoRen.Service.Interfaces;
using System;
using System.Security.Cryptography;

namespace lormevex.TalnoRen.Service.Security
{
    /// <summary>
    /// AES-256 in CBC mode with PKCS7 padding. Each Encrypt draws a new random IV and writes it in
    /// front of the cipher text, where Decrypt reads it back.
    /// </summary>
    public class CryptoUtilities : ICrypto
    {
        private const int KeySizeInBytes = 32;

        public byte[] GetAes256KeyMaterial()
        {
            var keyMaterial = new byte[KeySizeInBytes];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(keyMaterial);
            }
            return keyMaterial;
        }

        public byte[] Encrypt(byte[] plainText, byte[] keyMaterial)
        {
            using (var aes = CreateAes(keyMaterial))
            {
                aes.GenerateIV();
                using (var encryptor = aes.CreateEncryptor())
                {
                    var encrypted = encryptor.TransformFinalBlock(plainText, 0, plainText.Length);
                    var cipherText = new byte[aes.IV.Length + encrypted.Length];
                    Buffer.BlockCopy(aes.IV, 0, cipherText, 0, aes.IV.Length);
                    Buffer.BlockCopy(encrypted, 0, cipherText, aes.IV.Length, encrypted.Length);
                    return cipherText;
                }
            }
        }

        /// <summary>
        /// A wrong key throws a CryptographicException when the padding comes out invalid, and
        /// otherwise gives bytes that are not the plain text.
        /// </summary>
        public byte[] Decrypt(byte[] cipherText, byte[] keyMaterial)
        {
            using (var aes = CreateAes(keyMaterial))
            {
                var iv = new byte[aes.BlockSize / 8];
                Buffer.BlockCopy(cipherText, 0, iv, 0, iv.Length);
                aes.IV = iv;
                using (var decryptor = aes.CreateDecryptor())
                {
                    return decryptor.TransformFinalBlock(cipherText, iv.Length, cipherText.Length - iv.Length);
                }
            }
        }

        /// <summary>
        /// Base64, so key material and cipher text can be kept as strings.
        /// </summary>
        public string ByteArrayToString(byte[] data)
        {
            return Convert.ToBase64String(data);
        }

        public byte[] StringToByteArray(string text)
        {
            return Convert.FromBase64String(text);
        }

        private static Aes CreateAes(byte[] keyMaterial)
        {
            if (keyMaterial == null || keyMaterial.Length != KeySizeInBytes)
            {
                throw new ArgumentException("AES-256 needs a key of 32 bytes.", nameof(keyMaterial));
            }

            var aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = keyMaterial;
            return aes;
        }
    }
}
