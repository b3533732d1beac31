using System;
using System.Security.Cryptography;
using System.Text;

namespace Misalia.Xapi
{
    public static class XAPITools
    {
        private const string HASH_KEY = "<cipher-key>";

        /// <summary>
        /// Keyed hash (HMAC-SHA256, base 64) of a saved file's text, kept in PlayerPrefs to refuse
        /// a file changed outside the game.
        /// </summary>
        public static string Encrypt(string text)
        {
            using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(HASH_KEY)))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(text)));
            }
        }

        /// <summary>
        /// Mail address for an agent's mbox, e.g. ("abc", "mailto:", "host") gives "mailto:abc@host".
        /// </summary>
        public static string NameToMail(string name, string prefix, string mail)
        {
            return prefix + name + "@" + mail;
        }
    }
}
