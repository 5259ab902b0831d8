/*
 * Encrypts and decrypts text with AES under the fixed KEY. Encrypt turns UTF-8 text into Base64
 * ciphertext and Decrypt reverses it, so a value can only be read back through Decrypt with the
 * same KEY.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace printtransfer.utils
{
    

public class AesUtil
{
    private const string KEY = "YOUR_AES_KEY_16B"; // 可使用 16/24/32 字节

    /// <summary>
    /// Null or empty input comes back unchanged. Other input has its UTF-8 bytes padded with PKCS7
    /// and encrypted in ECB mode, which takes no IV, so equal inputs always give equal output.
    /// </summary>
    public static string Encrypt(string plainText)
        {
            if (string.IsNullOrEmpty(plainText))
                return plainText;

            byte[] keyBytes = Encoding.UTF8.GetBytes(KEY);

            using (Aes aesAlg = Aes.Create())
            {
                aesAlg.Mode = CipherMode.ECB;
                aesAlg.Padding = PaddingMode.PKCS7;
                // The Aes key setter accepts only 16, 24 or 32 bytes, so the UTF-8 length of KEY
                // decides whether this line throws.
                aesAlg.Key = keyBytes;

                ICryptoTransform encryptor = aesAlg.CreateEncryptor();
                byte[] inputBytes = Encoding.UTF8.GetBytes(plainText);
                byte[] encryptedBytes = encryptor.TransformFinalBlock(inputBytes, 0, inputBytes.Length);

                return Convert.ToBase64String(encryptedBytes);
            }
        }

        public static string Decrypt(string cipherText)
        {
            if (string.IsNullOrEmpty(cipherText))
                return cipherText;

            byte[] keyBytes = Encoding.UTF8.GetBytes(KEY);
            // Input that is not valid Base64 throws here, before any decryption. A wrong key or
            // damaged data usually fails at the padding check in TransformFinalBlock instead.
            byte[] cipherBytes = Convert.FromBase64String(cipherText);

            using (Aes aesAlg = Aes.Create())
            {
                aesAlg.Mode = CipherMode.ECB;
                aesAlg.Padding = PaddingMode.PKCS7;
                aesAlg.Key = keyBytes;

                ICryptoTransform decryptor = aesAlg.CreateDecryptor();
                byte[] decryptedBytes = decryptor.TransformFinalBlock(cipherBytes, 0, cipherBytes.Length);

                return Encoding.UTF8.GetString(decryptedBytes);
            }
        }

        // ✅ 密钥长度验证
        private static void ValidateKeySize(byte[] key)
        {
            if (key.Length != 16 && key.Length != 24 && key.Length != 32)
            {
                throw new ArgumentException("The AES key must be 16, 24, or 32 bytes (128, 192, or 256 bits) long.");
            }
        }


}

}
