using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Security.Library.Library;

namespace Security.Library
{
    /// <summary>
    /// What a message and a bare security header share: the header, sender, recipients, the
    /// message key and the logged-in user's private key.
    /// </summary>
    public abstract class MessageBase
    {
        private Certificate _sourceEntity;
        private bool _headerLoaded;

        /// <summary>
        /// DES odd parity: Odd[b] is b with bit 0 set so that the byte has an odd number of ones.
        /// Sender and receiver derive the IV through it, so it must not change.
        /// </summary>
        protected static readonly byte[] Odd = Enumerable.Range(0, 256)
            .Select(b => (byte)(b & 0xFE | (Convert.ToString(b & 0xFE, 2).Count(c => c == '1') % 2 == 0 ? 1 : 0)))
            .ToArray();

        /// <summary>
        /// The parameters are taken for the callers' sake; the RSA objects here need no CSP
        /// choice.
        /// </summary>
        protected MessageBase(CryptoParameters cryptoParameters)
        {
        }

        public HeaderFacade SecurityHeader { get; } = new HeaderFacade();

        /// <summary>
        /// Setting it loads a received header; its version is read from the third byte.
        /// </summary>
        public byte[] SecurityHeaderContents
        {
            get => SecurityHeader.HeaderContents;
            set
            {
                SecurityHeader.HeaderContents = value;
                _headerLoaded = true;
            }
        }

        public byte[] MessageFormated { get; set; }

        public byte[] MessageEncrypted { get; set; }

        /// <summary>
        /// Names the sender in a header being built. A loaded header keeps the source it names:
        /// the receiver sets the expected sender afterwards and checks it against the header.
        /// </summary>
        public Certificate SourceEntity
        {
            get => _sourceEntity;
            set
            {
                _sourceEntity = value;
                if (!_headerLoaded)
                    SecurityHeader.SetSource(value.Identifier);
            }
        }

        public Certificate SourceSignature { get; set; }

        protected List<Certificate> Destinations { get; } = new List<Certificate>();

        protected SymmetricAlgorithm SymmetricKey { get; set; }

        protected IUserKeyService AsymmetricKeyStrategy => CertificateServices.AsymmetricKeyStrategy;

        public void AddDestination(Certificate destination) => Destinations.Add(destination);

        protected AsymmetricAlgorithm OpenPrivateKey()
        {
            var privateKey = CertificateServices.Instance.GetPrivateKey();
            var rsa = new RSACryptoServiceProvider { PersistKeyInCsp = false };
            rsa.FromXmlStringExtension(CryptographyUtility.GetString(privateKey));
            return rsa;
        }

        /// <summary>
        /// Drops the buffers without zeroing them: callers return MessageFormated and
        /// MessageEncrypted from inside their using blocks.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing && SymmetricKey != null)
            {
                SymmetricKey.Clear();
                SymmetricKey = null;
            }
            MessageFormated = null;
            MessageEncrypted = null;
        }
    }
}
