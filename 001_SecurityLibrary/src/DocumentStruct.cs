/*
 * Holds a received encrypted document (the inherited SecurityHeader and Content) and turns it back
 * into the original bytes. DecryptMessage decrypts and verifies it into a zip kept in
 * _messageFormatted. GetMessageContent or GetMessageStream then extracts the DOCUMENT entry that
 * DocumentFactory wrote. DecryptHeader instead only unpacks the header's symmetric key and
 * signature for the inherited Receiver. Each step throws if the data it needs has not been set
 * yet.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.IO.IsolatedStorage;
using System.Linq;

namespace Security.Library
{
    [System.Reflection.Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public class DocumentStruct : StructBase, IDisposable
    {
        private byte[] _messageFormatted;

        private SecurityHeaderReceived _securityHeaderReceived;

        public SecurityHeaderReceived SecurityHeaderReceived
        {
            get { return _securityHeaderReceived; }
        }

        /// <summary>
        /// Without receiverCertificate, GetFormattedMessage uses the source certificate as the
        /// receiver as well.
        /// </summary>
        public void DecryptMessage(Certificate sourceCertificate, Certificate receiverCertificate = null)
        {
            if (SecurityHeader == null || SecurityHeader.Length == 0)
                throw new ApplicationException("Error_MessageMustBeLoadedFirst");

            _messageFormatted = GetFormattedMessage(sourceCertificate, receiverCertificate);
        }

        public void DecryptHeader()
        {
            if (SecurityHeader == null || SecurityHeader.Length == 0)
                throw new ApplicationException("Error_MessageMustBeLoadedFirst");

            _securityHeaderReceived = GetSymetricKey();
        }

        public Stream GetMessageContent()
        {
            // Both content methods return a new MemoryStream already rewound to position 0; the
            // caller owns and disposes it.
            var resultStream = new MemoryStream();
            GetMessageStream(resultStream);
            return resultStream;
        }

        public Stream GetMessageContentStream()
        {
            var resultStream = new MemoryStream();
            GetMessageStream(resultStream);
            return resultStream;
        }

        public void GetMessageStream(Stream stream)
        {
            if (_messageFormatted == null || _messageFormatted.Length == 0)
                throw new ApplicationException("Error_MessageMustBeDecriptedFirst");

            // Single throws if the zip has no entry named DOCUMENT or has more than one.
            using (var ms = new MemoryStream(_messageFormatted))
            using (var archive = new ZipArchive(ms))
            using (var entryStream = archive.Entries.Single(e => e.Name == "DOCUMENT").Open())
            {
                entryStream.CopyTo(stream);
                // Rewinds the caller's stream, so that stream must be seekable.
                stream.Seek(0, SeekOrigin.Begin);
            }
        }

        #region Destructors

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~DocumentStruct()
        {
            Dispose(false);
        }

        /// <summary>
        /// Only drops references; no stream is held here, so there is nothing to close.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                SecurityHeader = null;
                Content = null;
                _messageFormatted = null;
            }
        }
        #endregion
    }
}
