using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Security.Library
{
    public abstract class FactoryBase
    {
        #region Fields (3) 

        private readonly Certificate _sourceCertificate;
        protected byte[] SecurityHeaderContents;
        protected string Sender;

        #endregion Fields 

        #region Constructors (1) 

        protected FactoryBase(Certificate sourceCertificate)
        {
            _sourceCertificate = sourceCertificate;
        }

        #endregion Constructors 

        #region Properties (1) 

        protected Certificate SourceCertificate
        {
            get { return _sourceCertificate; }
        }

        #endregion Properties 

        #region Public Methods (1)

        public abstract void Initialize(string sender, DateTime uploadTime);
     
        #endregion Public Methods 

        #region Protected and Private Methods (3)

        /// <summary>
        /// The source file is read from isolated storage, not the ordinary file system.
        /// </summary>
        protected byte[] CryptFile(string sourceFile, List<Certificate> destsCert, out byte[] securityHeader, bool useSourceCertificate)
        {
            using (var fileToEncrypt = IsolatedStorageWrapper.Instance.MyStore.OpenFile(sourceFile, FileMode.Open, FileAccess.Read))
            {
                return CryptStream(fileToEncrypt, destsCert, out securityHeader, useSourceCertificate);
            }
        }

        public byte[] CryptStream(Stream stream, Certificate destCert, out byte[] securityHeader, bool useSourceCertificate)
        {
            return CryptStream(stream, new List<Certificate> { destCert }, out securityHeader, useSourceCertificate);
        }

        /// <summary>
        /// Rewinds and reads the whole stream, however few bytes each Read call returns. Streams
        /// over 2 GB do not fit the byte array.
        /// </summary>
        public byte[] CryptStream(Stream stream, List<Certificate> destsCert, out byte[] securityHeader, bool useSourceCertificate)
        {
            byte[] messageEncrypted;
            using (var messageStruct = new MessageToSend(Util.CryptoParameters))
            {
                stream.Seek(0, SeekOrigin.Begin);
                var codeBytes = new Byte[stream.Length];
                int read = 0, count;
                while (read < codeBytes.Length && (count = stream.Read(codeBytes, read, codeBytes.Length - read)) > 0)
                    read += count;
                // A stream that ends before its Length would leave zeros in the message.
                if (read < codeBytes.Length)
                    throw new EndOfStreamException();

                messageStruct.MessageFormated = codeBytes;

                // Setando os campos: Header Version e Sender
                messageStruct.SecurityHeader.HeaderVersion = 3;
                messageStruct.SourceEntity = _sourceCertificate;

                // Adicionando os destinatários
                foreach (var dest in destsCert)
                {
                    // With useSourceCertificate set, the key is exported to the sender once per
                    // recipient entry instead of to the recipients.
                    var sentCert = useSourceCertificate ? _sourceCertificate : dest;
                    messageStruct.AddDestination(sentCert);
                }

                // Inicializando os campos: Message Version, data e hora. 
                messageStruct.InitializeHeader();

                // Realizando a assinatura
                messageStruct.Sign(0);

                // Criando chaves para a mensagem
                messageStruct.CreateSymmetricKey();

                // Criptografando a mensagem
                messageStruct.Encrypt();

                // Criptografando a chave da mensagem para todos os construtores
                messageStruct.ExportSymmetricKey();

                securityHeader = messageStruct.SecurityHeaderContents;
                messageEncrypted = messageStruct.MessageEncrypted;
            }

            return messageEncrypted;
        }

        /// <summary>
        /// Re-wraps an already received symmetric key and signature for new recipients without
        /// re-encrypting the message body.
        /// </summary>
        protected byte[] CryptSecurityHeader(List<Certificate> destsCert, SecurityHeaderReceived headerReceived)
        {
            using (var header = new SecurityHeaderToSend(Util.CryptoParameters))
            {
                // Setando os campos: Header Version e Sender
                header.SecurityHeader.HeaderVersion = 3;
                header.SourceEntity = _sourceCertificate;

                // Adicionando os destinatários
                foreach (var dest in destsCert)
                {
                    header.AddDestination(dest);
                }

                // Inicializando os campos: Message Version, data e hora. 
                header.InitializeHeader();


                header.AddSignature(headerReceived.HeaderSignature, headerReceived.HeaderSourceSignature);
                header.SetSymmetricKey(headerReceived.SymetricKey, headerReceived.SymetricIV);
                header.ExportSymmetricKey();

                return header.SecurityHeaderContents;
            }
        }
        #endregion Protected and Private Methods 
    }
}
