using System.Security.Cryptography;
using System.Text;

namespace QuaviNex.DataAlgorithm
{
    /// <summary>
    /// MD5 digests.
    /// </summary>
    public static class MessageDigestAlgorithm5
    {
        /// <summary>
        /// The 32-character lower-case hex MD5 of the text's UTF-8 bytes.
        /// </summary>
        public static string GetMd5_32(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
                StringBuilder builder = new StringBuilder(32);
                foreach (byte b in hash)
                {
                    builder.Append(b.ToString("x2"));
                }
                return builder.ToString();
            }
        }
    }
}
