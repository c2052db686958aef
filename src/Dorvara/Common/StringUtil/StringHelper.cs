/*
 * Hashes text with MD5 over its UTF-8 bytes and formats the 16-byte digest as 32 uppercase hex
 * characters. Null is hashed as the empty string, so Md5(null) equals Md5("").
 */
using System.Security.Cryptography;
using System.Text;

namespace dorvara.Common.StringUtil
{
    public class StringHelper
    {
        /// <summary>
        /// UTF-8 字节的 MD5, 32 位大写十六进制
        /// </summary>
        public static string Md5(string value)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(value ?? ""));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("X2"));
                }
                return sb.ToString();
            }
        }
    }
}
