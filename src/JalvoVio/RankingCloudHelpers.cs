using System;
using System.Text;

namespace JalvoVio
{
    public static class RankingCloudHelpers
    {
        /// <summary>
        /// UTF-8 text to Base64, e.g. "abc" gives "YWJj".
        /// </summary>
        public static string Base64Encode(string plainText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(plainText));
        }

        /// <summary>
        /// Throws FormatException on text that is not Base64.
        /// </summary>
        public static string Base64Decode(string base64Text)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64Text));
        }
    }
}
