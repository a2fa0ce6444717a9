/*
 * Byte array helpers: a comparison that checks every shared position, plus Base64 and UTF-16
 * string conversions.
 */
using System;
using System.Text;

namespace Core
{
    public static class ByteArrayExtensions
    {
        public static bool SlowEquals(this byte[] a, byte[] b)
        {
            // Different lengths make diff non-zero before the loop; for example, 3 and 4 bytes
            // give 7. The loop never exits early on a mismatch.
            uint diff = (uint)(a.Length ^ b.Length);
            for (int i = 0; i < a.Length && i < b.Length; i++)
            {
                diff |= (uint)a[i] ^ (uint)b[i];
            }
            return diff == 0;
        }

        public static string ToBase64String(this byte[] a)
        {
            return Convert.ToBase64String(a);
        }

        public static string ToUnicodeString(this byte[] a)
        {
            return Encoding.Unicode.GetString(a);
        }
    }
}
