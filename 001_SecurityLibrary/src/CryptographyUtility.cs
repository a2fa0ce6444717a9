/*
 * Shared byte helpers. Transform runs a whole buffer through an encryptor or decryptor in one
 * pass. ZeroOutBytes clears key material, and GetString and GetBytes convert between text and
 * UTF-16 bytes.
 */
using System;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Text;

namespace Security.Library
{
    public static class CryptographyUtility
    {
        #region Internal-methods
        internal static byte[] Transform(ICryptoTransform transform, byte[] buffer)
        {
            byte[] transformedBytes = null;
            using (var memoryStream = new MemoryStream())
            {
                CryptoStream cryptoStream = null;
                try
                {
                    cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
                    cryptoStream.Write(buffer, 0, buffer.Length);
                    // FlushFinalBlock writes the last padded block; reading the stream before this
                    // call would miss it.
                    cryptoStream.FlushFinalBlock();
                    transformedBytes = memoryStream.ToArray();
                }
                catch (Exception ex)
                {
                    // Any failure, including a wrong key or bad padding on decrypt, is rethrown as
                    // CryptographicException with the message ERR_0001 and the original exception
                    // as its inner exception.
                    throw new CryptographicException("ERR_0001", ex);
                }
                finally
                {
                    if (cryptoStream != null)
                    {
                        cryptoStream.Close();
                        cryptoStream.Dispose(); /* https://stackoverflow.com/questions/232535/is-the-garbage-collector-going-to-call-dispose-for-me */
                    }
                }
            }
            return transformedBytes;
        }
        #endregion

        public static void ZeroOutBytes(byte[] bytes)
        {
            if (bytes == null)
            {
                return;
            }
            Array.Clear(bytes, 0, bytes.Length);
        }
        public static string GetString(byte[] bytes)
        {
            return Encoding.Unicode.GetString(bytes);
        }
        public static byte[] GetBytes(string str)
        {
            // Encoding.Unicode is UTF-16LE, so "ab" becomes 4 bytes. Bytes stored with this method
            // must be read back with GetString.
            return Encoding.Unicode.GetBytes(str);
        }
    }
}
