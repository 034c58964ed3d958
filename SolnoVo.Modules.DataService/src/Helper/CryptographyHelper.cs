/*
 * Hashing and cipher helpers used by the gateway code: MD5 builds the request signature, and DES
 * encrypts and decrypts text with a shared string key.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace SolnoVo.Modules.DataService.Helper
{
    /// <summary>
    /// 加密：MD5（大写十六进制）与 DES（密钥前 8 位作 Key 和 IV，Base64 文本）
    /// </summary>
    public static class CryptographyHelper
    {
        public static string MD5(string text)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                // Hashes the UTF-8 bytes and writes each byte as two uppercase hex digits, giving
                // 32 characters.
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("X2")));
            }
        }

        public static string DESEncryptor(string key, string text)
        {
            return DESEncryptor(key, text, Encoding.UTF8);
        }

        public static string DESEncryptor(string key, string text, Encoding encoding)
        {
            var bytes = encoding.GetBytes(text);
            // The final block is padded to DES's 8-byte block, so 5 input bytes give 8 cipher
            // bytes, which are 12 Base64 characters.
            return Convert.ToBase64String(CreateDes(key).CreateEncryptor().TransformFinalBlock(bytes, 0, bytes.Length));
        }

        public static string DESDecryptor(string key, string text)
        {
            var bytes = Convert.FromBase64String(text);
            // The result is always read as UTF-8, so text encrypted through the overload that
            // takes an encoding only round-trips if that encoding was UTF-8.
            return Encoding.UTF8.GetString(CreateDes(key).CreateDecryptor().TransformFinalBlock(bytes, 0, bytes.Length));
        }

        private static DES CreateDes(string key)
        {
            var des = DES.Create();
            // Only the first 8 characters of key are used, as ASCII bytes, for both Key and IV; a
            // shorter key throws from Substring.
            des.Key = des.IV = Encoding.ASCII.GetBytes(key.Substring(0, 8));
            return des;
        }
    }
}
