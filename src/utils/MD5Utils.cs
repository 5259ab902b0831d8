/*
 * Hashes a string with MD5 and returns the digest as lowercase hex.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace printtransfer.utils
{
    internal class MD5Utils
    {
        /// <summary>
        /// Null or empty input returns "" instead of a hash. Any other input is hashed over its
        /// UTF-8 bytes, so the result is always 32 characters.
        /// </summary>
        public static string md5(String input)
        {
            if (string.IsNullOrEmpty(input))
                return "";

            // 创建一个MD5对象
            using (MD5 md5Hash = MD5.Create())
            {

                // 将字符串转换为字节数组
                byte[] inputBytes = Encoding.UTF8.GetBytes(input);

                // 计算哈希值
                byte[] hashBytes = md5Hash.ComputeHash(inputBytes);

                // 调用函数将字节数组转为hex字符
                return BytesToHexString(hashBytes);
            }
        }

        private static string BytesToHexString(byte[] bytes)
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (byte b in bytes)
            {
                // "x2" writes each byte as two lowercase hex digits with a leading zero, so 10
                // becomes "0a" and every byte takes exactly two characters.
                stringBuilder.Append(b.ToString("x2"));
            }
            return stringBuilder.ToString();
        }


        private static string BytesToBase64(byte[] bytes)
        {
            return Convert.ToBase64String(bytes);
        }

    }
}
