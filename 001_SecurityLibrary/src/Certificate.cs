using System.Security.Cryptography;
using Security.Library.Library;

namespace Security.Library
{
    /// <summary>
    /// A user's public key. Identifier is the header serial: source, destination and key-exchange
    /// slot.
    /// </summary>
    public class Certificate
    {
        /// <summary>
        /// certificate is UTF-16LE RSA public-key XML, as GetLastLoggedPublicKey gives it. The
        /// parameterless provider is used because CspParameters needs Windows CAPI on .NET.
        /// </summary>
        public Certificate(string userIdentification, byte[] certificate, CryptoParameters cryptoParameters)
        {
            Identifier = userIdentification;
            var rsa = new RSACryptoServiceProvider { PersistKeyInCsp = false };
            rsa.FromXmlStringExtension(CryptographyUtility.GetString(certificate));
            PublicKey = rsa;
        }

        public string Identifier { get; }

        public RSA PublicKey { get; }
    }
}
