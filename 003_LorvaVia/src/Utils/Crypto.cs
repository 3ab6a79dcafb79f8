using System.Security.Cryptography;
using System.Text;

namespace LorvaVia.Utils
{
    public static class Crypto
    {
        /// <summary>
        /// The password as the sign-in request sends it: MD5 of its UTF-8 bytes in lower-case hex.
        /// </summary>
        public static string MD5PassEncode(string password)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(password ?? string.Empty))).ToLowerInvariant();
        }
    }
}
