using System;
using System.Linq;
using System.Security.Cryptography;

namespace Security.Library
{
    /// <summary>
    /// The message key and signature of a received header, for re-wrapping it to new recipients.
    /// The four values stay readable after Dispose: StructBase hands out the disposed object.
    /// </summary>
    public sealed class SecurityHeaderReceived : MessageBase, IDisposable
    {
        public SecurityHeaderReceived(CryptoParameters cryptoParameters) : base(cryptoParameters)
        {
        }

        public byte[] SymetricKey { get; private set; }

        public byte[] SymetricIV { get; private set; }

        public byte[] HeaderSignature { get; private set; }

        public string HeaderSourceSignature { get; private set; }

        /// <summary>
        /// Despite the name, this imports: it decrypts serial's copy of the message key with the
        /// logged-in user's private key, as MessageReceived.ImportSymmetricKey does.
        /// </summary>
        public void ExportSymmetricKey(string serial, int retry)
        {
            try
            {
                var exported = SecurityHeader.GetExportedSymetricKey(serial);
                SymetricKey = AsymmetricKeyStrategy != null
                    ? AsymmetricKeyStrategy.Decrypt(exported)
                    : new RSAPKCS1KeyExchangeDeformatter(OpenPrivateKey()).DecryptKeyExchange(exported);
                // The sender's IV: the parity-fixed first 8 key bytes.
                SymetricIV = SymetricKey.Take(8).Select(b => Odd[b]).ToArray();
            }
            catch (ApplicationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                if (retry >= 1)
                    throw new ApplicationException("ERR_0002", ex);
                ExportSymmetricKey(serial, ++retry);
            }
        }

        public void ExportSignature()
        {
            HeaderSignature = SecurityHeader.GetSignature();
            HeaderSourceSignature = SecurityHeader.GetSourceSignature();
        }

        public void Dispose() => Dispose(true);
    }
}
