using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Xml.Xsl;


namespace Security.Library
{
    #region MessageToSend

    /// <summary>
    /// Clase que representa el mensaje a enviar
    /// </summary>
    public sealed class MessageToSend : MessageBase, IDisposable
    {
        #region Constructors

        /// <summary>
        /// Metodo que inicializa una instancia de envío de tipo MessageToSend, otorgando los parametros criptograficos necesarios.
        /// </summary>
        /// <param name="cryptoParameters">Parametros criptograficos necesarios.</param>
        public MessageToSend(CryptoParameters cryptoParameters)
            :
            base(cryptoParameters)
        {

        }

        #endregion

        #region Destructor

        /// <summary>
        /// Destructor de envio.
        /// </summary>
        ~MessageToSend()
        {
            Dispose(false);
        }
        
        #endregion

        #region Public Methods

        /// <summary>
        /// Metodo que inicializa el encabezado del mensaje.
        /// </summary>
        public void InitializeHeader()
        {
            try
            {
                SecurityHeader.InitializeHeader();
            }
            catch (Exception ex)
            {
                throw new ApplicationException("ERR_0006", ex);
            }
        }

        /// <summary>
        /// Metodo que firma el mensaje con la llave privada de quien envía el mensaje (certificado local).
        /// </summary>
        public void Sign(int retry)
        {     
            HashAlgorithm hash = null;

            try
            {

                if (AsymmetricKeyStrategy != null)
                {
                    // The signature covers the plaintext in MessageFormated, not the encrypted
                    // bytes, so the receiver checks it after decrypting.
                    SecurityHeader.SetSignature(AsymmetricKeyStrategy.Sign(MessageFormated), SourceEntity.Identifier);
                }
                else
                {
                    //sign data with our private key
                    AsymmetricSignatureFormatter formatter = new RSAPKCS1SignatureFormatter(OpenPrivateKey());

                    hash = new SHA1CryptoServiceProvider();

                    // SHA1 with PKCS#1 v1.5 must match what VerifySign uses on the receiving side.
                    formatter.SetHashAlgorithm("SHA1");

                    //hashing message
                    byte[] hashValue = hash.ComputeHash(MessageFormated, 0, MessageFormated.Length);

                    SecurityHeader.SetSignature(formatter.CreateSignature(hashValue), SourceEntity.Identifier);
                }
            }
            catch (CryptographicException ex)
            {
                // Only CryptographicException is retried, and only once: a call with retry 0
                // retries with 1. A message containing lowercase "cancel" is never retried, and
                // the final error keeps the original message instead of an error code.
                if (retry < 1 && !ex.Message.Contains("cancel"))
                {
                    Sign(++retry);
                }
                else
                {
                    throw new ApplicationException(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                // Any other failure is wrapped as ERR_007 with no retry.
                throw new ApplicationException("ERR_007", ex);
            }
            finally
            {
                if (hash != null)
                    hash.Clear();
            }

        }
        
        /// <summary>
        /// Metodo que crea la llave simetrica temporal para encriptar el mensaje.
        /// </summary>
        public void CreateSymmetricKey()
        {
            try
            {
                //Clear for multiple encryption (e.g. for BroadCast purposation).
                if (SymmetricKey != null) SymmetricKey.Clear();

                SymmetricKey = new TripleDESCryptoServiceProvider();
                SymmetricKey.Padding = PaddingMode.ANSIX923;

                // TripleDES generates a 24-byte key by default, and its first 8 parity-adjusted
                // bytes become the IV.
                SymmetricKey.GenerateKey();

                //forzar paridad de los bytes de la llave generada
                byte[] adjustedKey = new byte[SymmetricKey.Key.Length];

                // The adjusted bytes feed only the IV, and the key stays as generated.
                // MessageReceived.ImportSymmetricKey derives the IV the same way, so both must
                // change together.
                for (int index = 0; index < SymmetricKey.Key.Length; index++)
                {
                    adjustedKey[index] = Odd[SymmetricKey.Key[index]];
                }

                byte[] vector = new byte[8];

                Array.Copy(adjustedKey, vector, vector.Length);

                SymmetricKey.IV = vector;

            }
            catch (Exception ex)
            {
                throw new ApplicationException("ERR_0010", ex);
            }
        }

        /// <summary>
        /// /// Metodo que encripta el mensaje
        /// </summary>
        public void Encrypt()
        {
            try
            {
                using (ICryptoTransform encryptor = SymmetricKey.CreateEncryptor())
                {
                    // This requires CreateSymmetricKey first, and with no key the failure is
                    // wrapped as ERR_0011.
                    MessageEncrypted = encryptor.TransformFinalBlock(MessageFormated, 0, MessageFormated.Length);
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException("ERR_0011",ex);
            }
        }

        /// <summary>
        /// Metodo que exporta la llave simetrica generada utilizando para cada certificado destinatario su llave pública.
        /// </summary>
        public void ExportSymmetricKey()
        {
            try
            {
                // An empty Destinations list exports nothing and raises no error. A failure part
                // way through leaves the keys for earlier destinations already in the header.
                foreach (Certificate destinationCertificate in Destinations)
                {
                    RSAPKCS1KeyExchangeFormatter RSAFormatter = new RSAPKCS1KeyExchangeFormatter(destinationCertificate.PublicKey);

                    byte[] exportedKey = RSAFormatter.CreateKeyExchange(SymmetricKey.Key);

                    // PKCS#1 output is as long as the recipient's RSA modulus: 128 bytes for
                    // 1024-bit keys and 256 for 2048-bit keys. Any other length is rejected as
                    // ERR_0008. HeaderV1's key field holds 128 bytes.
                    if (exportedKey.Length == 128 || exportedKey.Length == 256)
                    {
                        SecurityHeader.AddExportedSymetricKey(destinationCertificate.Identifier, exportedKey);
                    }
                    else
                    {
                        throw new ApplicationException("ERR_0008");
                    }
                }

            }
            catch (ApplicationException)
            {
                // ERR_0008 passes through as is, while other failures become ERR_0009.
                throw;
            }
            catch (Exception ex)
            {
                throw new ApplicationException("ERR_0009", ex);
            }

        }
        
        /// <summary>
        /// Metodo que crea una llave random codificada en BASE 64 
        /// </summary>
        public string CreateRandomKey()
        {
            try
            {
                RNGCryptoServiceProvider r = new RNGCryptoServiceProvider();
                byte[] randomKey = new byte[8];

                // 8 random bytes encode to a 12-character base 64 string ending in one '='.
                r.GetBytes(randomKey);

                return Convert.ToBase64String(randomKey);
            }
            catch (Exception ex)
            {
                throw new ApplicationException("ERR_0012",ex);
            }

        }

        public void Dispose()
        {
            Dispose(true);
            // Cleanup has already run, so the finalizer is skipped.
            GC.SuppressFinalize(this);
        }

        #endregion
    }

    #endregion
}
