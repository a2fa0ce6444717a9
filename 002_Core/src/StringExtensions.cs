/*
 * String helpers for building requests: URL encoding for paths and queries, Base64 and UTF-16
 * conversions, and copying into a SecureString.
 */
using System;
using System.Security;

namespace Core
{
    public static class StringExtensions
    {
        public static string Encoded(this string thisString)
        {
            // HttpUtility.UrlEncode turns a space into "+" and "+" into "%2B", and it returns null
            // for null.
            return System.Web.HttpUtility.UrlEncode(thisString);
        }

        public static byte[] FromBase64String(this string thisString)
        {
            return Convert.FromBase64String(thisString);
        }

        public static byte[] GetUnicodeBytes(this string thisString)
        {
            return System.Text.Encoding.Unicode.GetBytes(thisString);
        }

        public static SecureString ToSecureString(this string thisString)
        {
            var secure = new SecureString();
            // A null string throws here. The result is made read-only, so callers can't append to
            // it.
            foreach (var c in thisString)
            {
                secure.AppendChar(c);
            }
            secure.MakeReadOnly();

            return secure;
        }
    }
}
