/*
 * Reads the XML envelopes written by ChatFactory back into fields, then recovers the payload.
 * ParseMessage handles ChatMessage text envelopes, and ParseMedia handles ChatMedia bytes in plain
 * or field-encrypted form; ParseMedia must get the same fullEncrypt flag that was used when
 * writing. A parse call has to come before DecryptChat or DecryptChatAsByteArray, which both throw
 * while Content is null. Dispose clears Content and SecurityHeader, putting the instance back into
 * that state.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml.Linq;

namespace Security.Library
{
    [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public class ChatStruct : StructBase, IDisposable
    {
        public DateTime ComposedOn;
        public string ContentType { get; set; }
        public string GroupID;
        public string MediaId { get; set; }
        public int? MediaSize { get; set; }

        /// <summary>
        /// A missing Source, Destiny, ComposedOn, SecurityHeader, Content or MediaId makes this
        /// throw; GroupID and ContentType are optional and default to empty and Text.
        /// </summary>
        public void ParseMessage(string message)
        {
            XDocument doc = XDocument.Parse(message);
            var chatMessage = doc.Element("ChatMessage");

            Sender = chatMessage.Attribute("Source").Value;
            Receiver = chatMessage.Attribute("Destiny").Value;
            GroupID = chatMessage.Attribute("GroupID") != null ? chatMessage.Attribute("GroupID").Value : string.Empty;
            // The pattern must match the one ChatFactory writes; it is parsed with BrCulture.
            ComposedOn = DateTime.ParseExact(chatMessage.Element("ComposedOn").Value, "dd'/'MM'/'yyyy HH':'mm':'ss", BrCulture);
            SecurityHeader = Convert.FromBase64String(chatMessage.Element("SecurityHeader").Value);
            XElement content = chatMessage.Element("Content");
            MediaId = content.Attribute("MediaId").Value;
            // MediaSize is assigned only when the attribute holds text, so an absent or empty
            // value leaves whatever an earlier parse on this instance stored; a non-number makes
            // int.Parse throw.
            if (content.Attribute("MediaSize") != null && !string.IsNullOrEmpty(content.Attribute("MediaSize").Value))
            {
                MediaSize = int.Parse(content.Attribute("MediaSize").Value);
            }
            Content = Convert.FromBase64String(content.Value);
            ContentType = chatMessage.Element("ContentType") != null ? chatMessage.Element("ContentType").Value : MessageContentType.Text;
        }


        public void ParseMedia(byte[] byteArrayMessage, bool fullEncrypt = false)
        {
           
            if (fullEncrypt)
                ParseMediaEncrypted(byteArrayMessage);
            else 
                ParseMediaClear(byteArrayMessage);
        }
        /// <summary>
        /// Inverse of ChatFactory's full-encryption writer: Source, Destiny, ComposedOn and
        /// ContentType are decrypted with Rijndael before use, while SecurityHeader and Content are
        /// only Base64-decoded.
        /// </summary>
        private void ParseMediaEncrypted(byte[] byteArrayMessage)
        {
            // The bytes are read as UTF-8 text before XML parsing.
            var message = Encoding.UTF8.GetString(byteArrayMessage);

            XDocument doc = XDocument.Parse(message);
            var chatMessage = doc.Element("ChatMedia");

            Sender = Cryptographer.DecryptSymmetric(SymmetricCryptoServiceProvider.Rijndael, chatMessage.Attribute("Source").Value);
            Receiver = Cryptographer.DecryptSymmetric(SymmetricCryptoServiceProvider.Rijndael, chatMessage.Attribute("Destiny").Value);
            ComposedOn = DateTime.ParseExact(Cryptographer.DecryptSymmetric(SymmetricCryptoServiceProvider.Rijndael, chatMessage.Element("ComposedOn").Value), "dd'/'MM'/'yyyy HH':'mm':'ss", BrCulture);
            SecurityHeader = Convert.FromBase64String(chatMessage.Element("SecurityHeader").Value);
            XElement content = chatMessage.Element("Content");
            // Unlike ParseMessage, a missing MediaId is accepted here and becomes empty.
            MediaId = content.Attribute("MediaId") != null ?  content.Attribute("MediaId").Value : string.Empty;
            Content = Convert.FromBase64String(content.Value);
            ContentType = chatMessage.Element("ContentType") != null ? Cryptographer.DecryptSymmetric(SymmetricCryptoServiceProvider.Rijndael, chatMessage.Element("ContentType").Value) : MessageContentType.Text;
        }


        private void ParseMediaClear(byte[] byteArrayMessage)
        {
            var message = Encoding.UTF8.GetString(byteArrayMessage);

            XDocument doc = XDocument.Parse(message);
            var chatMessage = doc.Element("ChatMedia");

            Sender = chatMessage.Attribute("Source").Value;
            Receiver = chatMessage.Attribute("Destiny").Value;
            ComposedOn = DateTime.ParseExact(chatMessage.Element("ComposedOn").Value, "dd'/'MM'/'yyyy HH':'mm':'ss", BrCulture);
            SecurityHeader = Convert.FromBase64String(chatMessage.Element("SecurityHeader").Value);
            XElement content = chatMessage.Element("Content");
            MediaId = content.Attribute("MediaId") != null ? content.Attribute("MediaId").Value : string.Empty;
            Content = Convert.FromBase64String(content.Value);
            ContentType = chatMessage.Element("ContentType") != null ? chatMessage.Element("ContentType").Value : MessageContentType.Text;
        }

        /// <summary>
        /// Any failure while recovering or deserializing the content returns null instead of
        /// throwing, including a payload that is not a serialized string; only the missing-parse
        /// check throws.
        /// </summary>
        public string DecryptChat(Certificate sourceCertificate, Certificate receiverCertificate = null)
        {
            if (Content == null) throw new ApplicationException("Use o método ParseMessage() primeiro.");
            try
            {
                var content = GetFormattedMessage(sourceCertificate, receiverCertificate);
                BinaryFormatter formatter = new BinaryFormatter();
                // The binder throws for every type it is asked to resolve, so only data the
                // formatter reads without a type lookup can come back; anything else ends in the
                // catch and null.
                formatter.Binder = new StringOnlyBinder();
                MemoryStream ms = new MemoryStream();
                ms.Write(content, 0, content.Length);
                ms.Seek(0, SeekOrigin.Begin);
                return (string)formatter.Deserialize(ms);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the recovered bytes as a new array without BinaryFormatter unwrapping, matching
        /// ChatFactory's byte-array overloads; exceptions from GetFormattedMessage reach the
        /// caller.
        /// </summary>
        public byte[] DecryptChatAsByteArray(Certificate sourceCertificate, Certificate receiverCertificate = null)
        {
            if (Content == null) throw new ApplicationException("Use o método ParseMessage() primeiro.");

            var content = GetFormattedMessage(sourceCertificate, receiverCertificate);
            using (MemoryStream ms = new MemoryStream())
            {
                ms.Write(content, 0, content.Length);
                ms.Seek(0, SeekOrigin.Begin);
                return ms.ToArray();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        ~ChatStruct()
        {
            Dispose(false);
        }

        // Protected implementation of Dispose pattern. 
        protected virtual void Dispose(bool disposing)
        {
            // Only the explicit Dispose path clears the buffers; after that the decrypt methods
            // throw until a parse runs again.
            if (disposing)
            {
                SecurityHeader = null;
                Content = null;
            }
        }

        /// <summary>
        /// Used by DecryptChat to limit what BinaryFormatter may build from the content.
        /// </summary>
        private sealed class StringOnlyBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                throw new SerializationException("Unexpected type in chat content.");
            }
        }
    }
}
