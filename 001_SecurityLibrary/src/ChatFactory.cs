/*
 * Builds XML envelopes for chat text and media addressed to a list of destination certificates.
 * The public overloads turn a string or byte array into a stream and route it to one of three
 * private writers. Each writer passes the stream to the inherited CryptStream, which also fills
 * the inherited SecurityHeaderContents, then writes the sender, the comma-joined destinations, the
 * time set by Initialize, the header and the Base64 payload. Initialize has to run first, or
 * ComposedOn carries DateTime's default value. The fullEncrypt flag used here must match the one
 * later given to ChatStruct.ParseMedia.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;

namespace Security.Library
{
    public class ChatFactory : FactoryBase, IDisposable
    {
        /// <summary>
        /// Set only by Initialize and written into the ComposedOn element of every envelope this
        /// instance produces.
        /// </summary>
        private DateTime _composedOn;
        private bool _disposed;

        public ChatFactory(Certificate sourceCertificate)
            : base(sourceCertificate)
        {
        }

        ~ChatFactory()
        {
            Dispose(false);
        }

        /// <summary>
        /// The upload time stays in effect for every later envelope from this instance until
        /// Initialize is called again.
        /// </summary>
        public override void Initialize(string sender, DateTime uploadTime)
        {
            Sender = sender;
            _composedOn = uploadTime;
        }


        /// <summary>
        /// The text is first written with BinaryFormatter and the stream is rewound to position 0
        /// so CryptStream reads it from the start; ChatStruct.DecryptChat expects this
        /// serialized-string form and deserializes it back.
        /// </summary>
        public string EncryptChatMessage(string contentType, string stringToEncrypt, List<Certificate> destsCert, string groupID = null, string mediaId = null, int? mediaSize = null)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(ms, stringToEncrypt);
                ms.Seek(0, SeekOrigin.Begin);
                return EncryptChatMessage(ms, mediaId, contentType, destsCert, groupID, mediaSize);
            }
        }


        /// <summary>
        /// A shared contact gets the ContactQuamefen content type and anything else gets Text;
        /// neither passes a media id, so MediaId is written as an empty attribute.
        /// </summary>
        public string EncryptChatMessage(string stringToEncrypt, List<Certificate> destsCert, string groupID = null, bool IsSharedContact = false)
        {

            if (IsSharedContact)
                return EncryptChatMessage(MessageContentType.ContactQuamefen, stringToEncrypt, destsCert, groupID, null);

            return EncryptChatMessage(MessageContentType.Text, stringToEncrypt, destsCert, groupID);
        }

        /// <summary>
        /// The fullEncrypt flag picks the writer: true also runs Source, Destiny, ComposedOn and
        /// ContentType through Cryptographer.EncryptSymmetric, false writes them as plain text.
        /// </summary>
        public string EncryptChatMedia(string contentType,  byte[] data, string mediaId, List<Certificate> destsCert, bool fullEncrypt = false)
        {
            using (MemoryStream ms = new MemoryStream(data))
            {
                return fullEncrypt ? EncryptChatMediaFull(ms, mediaId, contentType, destsCert) : EncryptChatMedia(ms, mediaId, contentType, destsCert);
            }
        }

        /// <summary>
        /// Unlike the string overload, the bytes go in without BinaryFormatter wrapping, so the
        /// reading side should use DecryptChatAsByteArray rather than DecryptChat.
        /// </summary>
        public string EncryptChatMessage(string contentType, byte[] data, string mediaId, List<Certificate> destsCert, string groupID = null, int? mediaSize = null)
        {
            using (MemoryStream ms = new MemoryStream(data))
            {
                return EncryptChatMessage(ms, mediaId, contentType, destsCert, groupID, mediaSize);
            }
        }

        /// <summary>
        /// Each call overwrites the inherited SecurityHeaderContents through the out argument and
        /// reads it back further down, so calls on one instance must not overlap.
        /// </summary>
        private string EncryptChatMessage(Stream message, string mediaId, string contentType, List<Certificate> destsCert, string groupID = null, int? mediaSize = null)
        {
            byte[] cipher = CryptStream(message, destsCert, out SecurityHeaderContents, false);
            StringBuilder output = new StringBuilder();
            // Identifiers are joined with commas: identifiers A and B give Destiny "A,B", and an
            // empty list gives an empty attribute.
            string destinations = string.Join(",", destsCert.Select(c => c.Identifier).ToArray());

            using (XmlWriter xmlOut = XmlWriter.Create(output))
            {
                xmlOut.WriteStartDocument();
                xmlOut.WriteStartElement("ChatMessage");
                xmlOut.WriteStartAttribute("Source");
                xmlOut.WriteValue(SourceCertificate.Identifier);
                xmlOut.WriteEndAttribute();
                xmlOut.WriteStartAttribute("Destiny");
                xmlOut.WriteValue(destinations);
                xmlOut.WriteEndAttribute();
                xmlOut.WriteStartAttribute("GroupID");
                // Null or empty ids become empty attributes, so GroupID and MediaId are always
                // present; ChatStruct.ParseMessage requires MediaId.
                xmlOut.WriteValue(string.IsNullOrEmpty(groupID) ? string.Empty : groupID);
                xmlOut.WriteEndAttribute();
                xmlOut.WriteStartElement("ComposedOn");
                // The quoted separators make the slashes and colons literal; ChatStruct parses
                // with this exact pattern, so both sides must change together.
                xmlOut.WriteValue(_composedOn.ToString("dd'/'MM'/'yyyy HH':'mm':'ss"));
                xmlOut.WriteEndElement();
                xmlOut.WriteStartElement("SecurityHeader");
                xmlOut.WriteValue(Convert.ToBase64String(SecurityHeaderContents));
                xmlOut.WriteEndElement();
                xmlOut.WriteStartElement("Content");
                xmlOut.WriteStartAttribute("MediaId");
                xmlOut.WriteValue(string.IsNullOrEmpty(mediaId) ? string.Empty : mediaId);
                xmlOut.WriteEndAttribute();
                xmlOut.WriteStartAttribute("MediaSize");
                // A missing size is written as an empty attribute, which ParseMessage skips,
                // leaving MediaSize unset.
                xmlOut.WriteValue(mediaSize.HasValue ? mediaSize.ToString() : string.Empty);
                xmlOut.WriteEndAttribute();
                xmlOut.WriteValue(Convert.ToBase64String(cipher));
                xmlOut.WriteEndElement();
                xmlOut.WriteStartElement("ContentType");
                xmlOut.WriteValue(contentType);
                xmlOut.WriteEndElement();
                xmlOut.WriteEndElement();
                xmlOut.WriteEndDocument();
            }

            return output.ToString();
        }

        /// <summary>
        /// Media layout: the root is ChatMedia, there is no GroupID or MediaSize, and mediaId is
        /// written as given. ChatStruct.ParseMediaClear reads it back.
        /// </summary>
        private string EncryptChatMedia(Stream message, string mediaId, string contentType, List<Certificate> destsCert)
        {
            byte[] cipher = CryptStream(message, destsCert, out SecurityHeaderContents, false);
            StringBuilder output = new StringBuilder();
            string destinations = string.Join(",", destsCert.Select(c => c.Identifier).ToArray());

            using (XmlWriter xmlOut = XmlWriter.Create(output))
            {
                xmlOut.WriteStartDocument();
                xmlOut.WriteStartElement("ChatMedia");
                xmlOut.WriteStartAttribute("Source");
                xmlOut.WriteValue(SourceCertificate.Identifier);
                xmlOut.WriteEndAttribute();
                xmlOut.WriteStartAttribute("Destiny");
                xmlOut.WriteValue(destinations);
                xmlOut.WriteEndAttribute();
                xmlOut.WriteStartElement("ComposedOn");
                xmlOut.WriteValue(_composedOn.ToString("dd'/'MM'/'yyyy HH':'mm':'ss"));
                xmlOut.WriteEndElement();
                xmlOut.WriteStartElement("SecurityHeader");
                xmlOut.WriteValue(Convert.ToBase64String(SecurityHeaderContents));
                xmlOut.WriteEndElement();
                xmlOut.WriteStartElement("Content");
                xmlOut.WriteStartAttribute("MediaId");
                xmlOut.WriteValue(mediaId);
                xmlOut.WriteEndAttribute();
                xmlOut.WriteValue(Convert.ToBase64String(cipher));
                xmlOut.WriteEndElement();
                xmlOut.WriteStartElement("ContentType");
                xmlOut.WriteValue(contentType);
                xmlOut.WriteEndElement();
                xmlOut.WriteEndElement();
                xmlOut.WriteEndDocument();
            }

            return output.ToString();
        }
        /// <summary>
        /// Same layout as the plain media writer, but Source, Destiny, ComposedOn and ContentType
        /// pass through Cryptographer.EncryptSymmetric with Rijndael. SecurityHeader, MediaId and
        /// Content stay as Base64 or plain text. ChatStruct.ParseMediaEncrypted decrypts exactly
        /// these four fields.
        /// </summary>
        private string EncryptChatMediaFull(Stream message, string mediaId, string contentType, List<Certificate> destsCert)
        {
            byte[] cipher = CryptStream(message, destsCert, out SecurityHeaderContents, false);
            StringBuilder output = new StringBuilder();
            string destinations = string.Join(",", destsCert.Select(c => c.Identifier).ToArray());

            using (XmlWriter xmlOut = XmlWriter.Create(output))
            {
                xmlOut.WriteStartDocument();
                xmlOut.WriteStartElement("ChatMedia");
                xmlOut.WriteStartAttribute("Source");
                xmlOut.WriteValue(Cryptographer.EncryptSymmetric(SymmetricCryptoServiceProvider.Rijndael, SourceCertificate.Identifier));
                xmlOut.WriteEndAttribute();
                xmlOut.WriteStartAttribute("Destiny");
                xmlOut.WriteValue(Cryptographer.EncryptSymmetric(SymmetricCryptoServiceProvider.Rijndael, destinations));
                xmlOut.WriteEndAttribute();
                xmlOut.WriteStartElement("ComposedOn");
                xmlOut.WriteValue(Cryptographer.EncryptSymmetric(SymmetricCryptoServiceProvider.Rijndael, _composedOn.ToString("dd'/'MM'/'yyyy HH':'mm':'ss")));
                xmlOut.WriteEndElement();
                xmlOut.WriteStartElement("SecurityHeader");
                xmlOut.WriteValue(Convert.ToBase64String(SecurityHeaderContents));
                xmlOut.WriteEndElement();
                xmlOut.WriteStartElement("Content");
                xmlOut.WriteStartAttribute("MediaId");
                xmlOut.WriteValue(mediaId);
                xmlOut.WriteEndAttribute();
                xmlOut.WriteValue(Convert.ToBase64String(cipher));
                xmlOut.WriteEndElement();
                xmlOut.WriteStartElement("ContentType");
                xmlOut.WriteValue(Cryptographer.EncryptSymmetric(SymmetricCryptoServiceProvider.Rijndael, contentType));
                xmlOut.WriteEndElement();
                xmlOut.WriteEndElement();
                xmlOut.WriteEndDocument();
            }

            return output.ToString();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Sets _disposed the first time it runs; later calls find it set and do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                _disposed = true;
            }
        }
    }
}
