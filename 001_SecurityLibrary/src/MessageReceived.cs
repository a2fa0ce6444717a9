using System;
using System.Text;
using System.Security.Cryptography;
using System.Xml.Xsl;





namespace Security.Library
{
    #region MessageReceived

    /// <summary>
    /// Clase que representa el mensaje recibido
    /// </summary>
    public sealed class MessageReceived: MessageBase, IDisposable
    {
        #region Constructors

        /// <summary>
        /// Metodo que inicializa una instancia de recibido de tipo MessageReceived, otorgando los parametros criptograficos necesarios.
        /// </summary>
        /// <param name="cryptoParameters">Parametros criptograficos.</param>
        public MessageReceived(CryptoParameters cryptoParameters)
            :
            base(cryptoParameters)
        {

        }

        #endregion

        #region Destructor

        ~MessageReceived()
        {
            Dispose(false);
        }
        
        #endregion

        #region Public Methods

        /// <summary>
        /// Metodo que importa la llave simetrica del encabezado del mensaje utilizando el certificado local
        /// </summary>
        /// <param name="serial">Serial del certificado recipiente de la llave simetrica en la cabecera de mensaje</param>
        public void ImportSymmetricKey(string serial, int retry)
        {
            RSAPKCS1KeyExchangeDeformatter RSADeformatter = null;

            try
            {
                // The padding must match the sender's ANSIX923, or the final block fails to
                // decrypt.
                SymmetricKey = new TripleDESCryptoServiceProvider();
                SymmetricKey.Padding = PaddingMode.ANSIX923;

                byte[] symmetricKey = SecurityHeader.GetExportedSymetricKey(serial);

                //si no se encontro llave exportada de serial pasado por parametro -> lanza exception (no hay llave de descifrado de mensaje disponible en cabecera )
                if (symmetricKey == null)
                {
                    throw new ApplicationException("ERR_0014");
                }

                if (AsymmetricKeyStrategy != null)
                {
                    // An external strategy, when present, takes precedence over the local private
                    // key.
                    SymmetricKey.Key = AsymmetricKeyStrategy.Decrypt(symmetricKey);
                }
                else
                {
                    RSADeformatter = new RSAPKCS1KeyExchangeDeformatter(OpenPrivateKey());
                    SymmetricKey.Key = RSADeformatter.DecryptKeyExchange(symmetricKey);
                }


                //forzar paridad de los bytes de la llave generada
                byte[] adjustedKey = new byte[SymmetricKey.Key.Length];

                // Only the IV uses the adjusted bytes; SymmetricKey.Key keeps the decrypted value.
                // The IV is the first 8 adjusted bytes, derived exactly as in
                // MessageToSend.CreateSymmetricKey, so both must change together.
                for (int index = 0; index < SymmetricKey.Key.Length; index++)
                {
                    adjustedKey[index] = Odd[SymmetricKey.Key[index]];
                }

                byte[] vector = new byte[8];

                Array.Copy(adjustedKey, vector, vector.Length);

                SymmetricKey.IV = vector;

            }
            catch (ApplicationException)
            {
                // An ApplicationException such as ERR_0014 is rethrown without a retry.
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure is retried once: a call with retry 0 tries again with 1. A
                // second failure becomes ERR_0002 carrying the last error.
                if (retry < 1)
                {
                    //reimportar llave simétrica
                    ImportSymmetricKey(serial, ++retry);
                }
                else
                {
                    throw new ApplicationException("ERR_0002", ex);
                }
            }
        }

        /// <summary>
        /// Metodo que obtiene el mensaje descifrado
        /// </summary>
        public void Decrypt()
        {
            try
            {
                //si se encuentra llave simetrica descifrar mensaje
                using (ICryptoTransform decryptor = SymmetricKey.CreateDecryptor())
                {
                    // This needs ImportSymmetricKey to run first. A missing key or a wrong key,
                    // which shows up as bad padding, surfaces as ERR_0003.
                    MessageFormated = decryptor.TransformFinalBlock(MessageEncrypted, 0, MessageEncrypted.Length);
                }

            }
            catch (Exception ex)
            {
                throw new ApplicationException("ERR_0003",ex);
            }

        }

        /// <summary>
        /// Metodo que verifica la firma del mensaje recibido con el certificado en donde se firmo el mensaje recibido.
        /// </summary>
        public void VerifySign(Certificate signerCertificate = null)
        {

            HashAlgorithm hash = null;

            if (signerCertificate == null)
                signerCertificate = SourceSignature;

            try
            {
                hash = new SHA1CryptoServiceProvider();

                // The hash covers the decrypted plaintext, so this must run after Decrypt. SHA1
                // must match the hash that Sign used.
                byte[] hashValue = hash.ComputeHash(MessageFormated, 0, MessageFormated.Length);

                RSAPKCS1SignatureDeformatter deformatter = new RSAPKCS1SignatureDeformatter(signerCertificate.PublicKey);
                deformatter.SetHashAlgorithm("SHA1");


                if (!deformatter.VerifySignature(hashValue, SecurityHeader.GetSignature()))
                {
                    throw new ApplicationException("ERR_0004");
                }
            }
            catch (ApplicationException)
            {
                // ERR_0004 passes through unwrapped, and only other failures become ERR_0005.
                throw;
            }
            catch (Exception ex)
            {
                throw new ApplicationException("ERR_0005",ex);
            }
            finally
            {
                if (hash != null)
                    hash.Clear();
            }

        }

        /// <summary>
        /// Metodo que desencripta los datos usando la llave privada de este mensaje. Pattern [CodePackage][CodeMessage] [Data].
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public byte[] DecryptAsymmetricSimple(byte[] input)
        {
            if (AsymmetricKeyStrategy != null)
            {
                //data encrypted in client
                return AsymmetricKeyStrategy.Decrypt(input);
            }

            // This path is reached only when no strategy is set, and it uses the local private
            // key.
            RSAPKCS1KeyExchangeDeformatter RSADeformatter = new RSAPKCS1KeyExchangeDeformatter(OpenPrivateKey());
            
            return RSADeformatter.DecryptKeyExchange(input);
        }

        /// <summary>
        /// Metodo que desencripta los datos usando clave privada de este mensaje. Pattern [CodePackage][CodeMessage] [Data].
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public byte[] DecryptAsymmetricSimple(string input)
        {
            return DecryptAsymmetricSimple(CryptographyUtility.GetBytes(input));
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
