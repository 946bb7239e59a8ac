using System;
using System.Security.Cryptography;

namespace IPMICore.Security
{
    /// <summary>
    /// AES-CBC-128: the key is the first 16 bytes of the one given (K2). The data must already be
    /// padded to whole 16-byte blocks, as the confidentiality trailer does.
    /// </summary>
    class AES_CBC_128 : ConfidentialityAlgorithm
    {
        public override byte[] encrypt(byte[] iv, byte[] key, byte[] plainText)
        {
            using (ICryptoTransform transform = create().CreateEncryptor(key16(key), iv))
            {
                return transform.TransformFinalBlock(plainText, 0, plainText.Length);
            }
        }

        public override byte[] decrypt(byte[] iv, byte[] key, byte[] encryptText)
        {
            using (ICryptoTransform transform = create().CreateDecryptor(key16(key), iv))
            {
                return transform.TransformFinalBlock(encryptText, 0, encryptText.Length);
            }
        }

        private static Aes create()
        {
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.None;
            return aes;
        }

        private static byte[] key16(byte[] key)
        {
            byte[] k = new byte[16];
            Array.Copy(key, 0, k, 0, 16);
            return k;
        }
    }
}
