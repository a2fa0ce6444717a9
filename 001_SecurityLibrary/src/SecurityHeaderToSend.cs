using System;
using System.Security.Cryptography;

namespace Security.Library
{
    /// <summary>
    /// A header for new recipients around an already encrypted body: the message key and the
    /// original signature are carried over, the body is neither re-encrypted nor re-signed.
    /// </summary>
    public sealed class SecurityHeaderToSend : MessageBase, IDisposable
    {
        public SecurityHeaderToSend(CryptoParameters cryptoParameters) : base(cryptoParameters)
        {
        }

        public void InitializeHeader() => SecurityHeader.InitializeHeader();

        public void AddSignature(byte[] signature, string sourceSignature) => SecurityHeader.SetSignature(signature, sourceSignature);

        public void SetSymmetricKey(byte[] key, byte[] iv)
        {
            SymmetricKey = new TripleDESCryptoServiceProvider { Padding = PaddingMode.ANSIX923, Key = key, IV = iv };
        }

        /// <summary>
        /// Encrypts the message key to each recipient's public key (RSA PKCS#1 v1.5), as
        /// MessageToSend does.
        /// </summary>
        public void ExportSymmetricKey()
        {
            foreach (var destination in Destinations)
            {
                var exported = new RSAPKCS1KeyExchangeFormatter(destination.PublicKey).CreateKeyExchange(SymmetricKey.Key);
                SecurityHeader.AddExportedSymetricKey(destination.Identifier, exported);
            }
        }

        public void Dispose() => Dispose(true);
    }
}
