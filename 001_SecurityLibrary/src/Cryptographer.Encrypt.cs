using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Security.Library
{
    public static partial class Cryptographer
    {
        /// <summary>
        /// A null key is passed on to the provider as it is.
        /// </summary>
        public static byte[] EncryptSymmetric(SymmetricCryptoServiceProvider symmetricCryptoServiceProvider, byte[] plaintext)
        {
            return EncryptSymmetric(symmetricCryptoServiceProvider, plaintext, null);
        }
        /// <summary>
        /// Undefined enum values are rejected before the factory is reached. An empty array is
        /// allowed here, unlike in the string overload.
        /// </summary>
        public static byte[] EncryptSymmetric(SymmetricCryptoServiceProvider symmetricCryptoServiceProvider, byte[] plaintext, byte[] key)
        {
            // Check arguments
            if (!Enum.IsDefined(typeof(SymmetricCryptoServiceProvider), symmetricCryptoServiceProvider))
            {
                throw new ArgumentOutOfRangeException("symmetricCryptoServiceProvider");
            }
            if (plaintext == null)
            {
                throw new ArgumentNullException("plaintext");
            }
            return SymmetricCryptoProviderFactory.Create(symmetricCryptoServiceProvider).Encrypt(plaintext, key);
        }
        public static string EncryptSymmetric(SymmetricCryptoServiceProvider symmetricCryptoServiceProvider, string plaintext)
        {
            return EncryptSymmetric(symmetricCryptoServiceProvider, plaintext, null);
        }
        /// <summary>
        /// An empty string is rejected with ArgumentNullException, not ArgumentException. The text
        /// is encrypted as UTF-8 and the result is returned as Base64.
        /// </summary>
        public static string EncryptSymmetric(SymmetricCryptoServiceProvider symmetricCryptoServiceProvider, string plaintext, byte[] key)
        {
            // Check arguments
            if (!Enum.IsDefined(typeof(SymmetricCryptoServiceProvider), symmetricCryptoServiceProvider))
            {
                throw new ArgumentOutOfRangeException("symmetricCryptoServiceProvider");
            }
            if (String.IsNullOrEmpty(plaintext))
            {
                throw new ArgumentNullException("plaintext");
            }
            return Convert.ToBase64String(SymmetricCryptoProviderFactory.Create(symmetricCryptoServiceProvider).Encrypt(Encoding.UTF8.GetBytes(plaintext), key));
        }
        /// <summary>
        /// It generates the signature using xmlkeycontainer that was used to build the certificate - to be used only in workspace
        /// </summary>
        /// <param name="cert"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        public static byte[] GenerateSignatureFromCert(X509Certificate2 cert, byte[] content)
        {
            // The cast assumes the certificate's private key is CSP-backed. A certificate with no
            // private key, or with a CNG key, fails here.
            var csp = (RSACryptoServiceProvider)cert.PrivateKey;
            // This reopens the same named container, mapping Exchange to 1 (AT_KEYEXCHANGE) and
            // everything else to 2 (AT_SIGNATURE), so the key inside it is used for signing. The
            // container is the certificate's own, so it stays persisted when this provider goes.
            var newCsp = new RSACryptoServiceProvider(new CspParameters
            {
                KeyContainerName = csp.CspKeyContainerInfo.KeyContainerName,
                KeyNumber = csp.CspKeyContainerInfo.KeyNumber == System.Security.Cryptography.KeyNumber.Exchange ? 1 : 2
            })
            { PersistKeyInCsp = true };

            // The signature is RSA PKCS#1 v1.5 over a SHA-256 hash.
            return newCsp.SignData(content, "SHA256");
        }
    }
}
