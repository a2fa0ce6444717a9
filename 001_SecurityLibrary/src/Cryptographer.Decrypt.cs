/*
 * Symmetric decryption entry points. Each one checks that the algorithm value is a defined enum
 * member and that the input is present, then hands the bytes to the provider built by
 * SymmetricCryptoProviderFactory. The string overloads first decode Base64 and read the result as
 * UTF-8, mirroring the string overload of EncryptSymmetric.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Security.Library
{
    public static partial class Cryptographer
    {
        public static byte[] DecryptSymmetric(SymmetricCryptoServiceProvider symmetricCryptoServiceProvider, byte[] cipherText)
        {
            return DecryptSymmetric(symmetricCryptoServiceProvider, cipherText, null);
        }
        public static byte[] DecryptSymmetric(SymmetricCryptoServiceProvider symmetricCryptoServiceProvider, byte[] cipherText, byte[] key)
        {
            // Check arguments
            if (!Enum.IsDefined(typeof(SymmetricCryptoServiceProvider), symmetricCryptoServiceProvider))
            {
                throw new ArgumentOutOfRangeException("symmetricCryptoServiceProvider");
            }
            if (cipherText == null)
            {
                throw new ArgumentNullException("cipherText");
            }
            // A fresh provider is built for each call. The key, which may be null through the
            // shorter overload, is passed on unchanged.
            return SymmetricCryptoProviderFactory.Create(symmetricCryptoServiceProvider).Decrypt(cipherText, key);
        }
        public static string DecryptSymmetric(SymmetricCryptoServiceProvider symmetricCryptoServiceProvider, string ciphertextBase64)
        {
            return DecryptSymmetric(symmetricCryptoServiceProvider, ciphertextBase64, null);
        }
        public static string DecryptSymmetric(SymmetricCryptoServiceProvider symmetricCryptoServiceProvider, string ciphertextBase64, byte[] key)
        {
            // Check arguments
            if (!Enum.IsDefined(typeof(SymmetricCryptoServiceProvider), symmetricCryptoServiceProvider))
            {
                throw new ArgumentOutOfRangeException("symmetricCryptoServiceProvider");
            }
            // An empty string is rejected here too, as ArgumentNullException, before any Base64
            // decoding is tried.
            if (String.IsNullOrEmpty(ciphertextBase64))
            {
                throw new ArgumentNullException("ciphertextBase64");
            }
            // Convert.FromBase64String throws FormatException for malformed input; that exception
            // is not wrapped.
            var bytes = DecryptSymmetric(symmetricCryptoServiceProvider, Convert.FromBase64String(ciphertextBase64), key);
            return Encoding.UTF8.GetString(bytes);
        }
    }
}
