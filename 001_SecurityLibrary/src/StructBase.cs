/*
 * Base class for received messages. It holds the encrypted Content, its SecurityHeader, Sender and
 * Receiver, and offers two ways to open them. GetFormattedMessage runs the full receive path and
 * returns the decrypted, signature-checked plain bytes. GetSymetricKey only pulls the symmetric
 * key and signature out of the header for Receiver. Both need SecurityHeader set first.
 */
using System.Globalization;

namespace Security.Library
{
    [System.Reflection.Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public abstract class StructBase
    {
        #region Protected Fields 

        protected static CultureInfo BrCulture = new CultureInfo("pt-BR");

        #endregion Protected Fields 

        #region Public Properties (1) 

        public string Receiver { get; set; }

        #endregion Public Properties 

        #region Public Fields (3) 

        public string Sender;

        public byte[] SecurityHeader;

        public byte[] Content;

        #endregion Public Fields 

        #region Protected and Private Methods (2) 

        protected byte[] GetFormattedMessage(Certificate sourceCertificate, Certificate receiverCertificate = null, Certificate signerCertificate = null)
        {
            // With no receiver, the source certificate acts as both sender and recipient, which
            // matches messages that CryptStream encrypted with useSourceCertificate set.
            if (receiverCertificate == null)
                receiverCertificate = sourceCertificate;

            using (var receiverStruct = new MessageReceived(Util.CryptoParameters))
            {
                // inicializa parametros para receber a mensagem
                receiverStruct.SecurityHeaderContents = SecurityHeader;
                receiverStruct.MessageEncrypted = Content;

                receiverStruct.SourceEntity = sourceCertificate;
                receiverStruct.SourceSignature = sourceCertificate;
                receiverStruct.AddDestination(receiverCertificate);

                // Both identifiers are checked against the header before any key is imported, so a
                // wrong certificate fails with a named error instead of inside decryption.
                if (!receiverStruct.SecurityHeader.IsSourceInHeader(sourceCertificate.Identifier))
                    throw new System.ApplicationException("Error_SourceCertificatNotEqual");

                if (!receiverStruct.SecurityHeader.IsDestinationInHeader(receiverCertificate.Identifier))
                    throw new System.ApplicationException("Error_DestinyCertificatNotEqual");

                // The order is fixed: import the receiver's key, decrypt, then verify the
                // signature. A null signerCertificate is passed on as is.
                receiverStruct.ImportSymmetricKey(receiverCertificate.Identifier, 0);
                receiverStruct.Decrypt();
                receiverStruct.VerifySign(signerCertificate);

                return receiverStruct.MessageFormated;
            }
        }

        protected SecurityHeaderReceived GetSymetricKey()
        {
            using (var receiverHeader = new SecurityHeaderReceived(Util.CryptoParameters))
            {
                // inicializa parametros para receber a mensagem
                receiverHeader.SecurityHeaderContents = SecurityHeader;
                
                // Reads the Receiver property, so Receiver must be set before DecryptHeader is
                // called.
                receiverHeader.ExportSymmetricKey(Receiver, 0);
                receiverHeader.ExportSignature();
                return receiverHeader;
            }
        }
        #endregion Protected and Private Methods 
    }
}
