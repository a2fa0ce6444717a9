/*
 * Packs a document stream into a zip with a single DOCUMENT entry, encrypts that zip for a list of
 * recipient certificates through the inherited CryptStream, and returns the ciphertext with its
 * security header and upload details. Callers set Content and call Initialize before Create,
 * because Create reads Content, Sender and the upload time. The factory owns Content: Dispose
 * closes it, but the finalizer does not.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.IO.IsolatedStorage;
using System.Linq;

namespace Security.Library
{
    public class DocumentFactory : FactoryBase, IDisposable
    {
        private DateTime _uploadTime;
        private Stream _content;

        #region " Constructors "

        public DocumentFactory(Certificate sourceCertificate) : base(sourceCertificate)
        {
        }

        ~DocumentFactory()
        {
            Dispose(false);
        }
        #endregion

        #region " Public Methods "
        public Stream Content
        {
            get
            {
                return _content;
            }
            set
            {
                _content = value;
            }
        }

        /// <summary>
        /// Must run before Create. Without it, Sender is null and the upload time is
        /// default(DateTime).
        /// </summary>
        public override void Initialize(string sender, DateTime uploadTime)
        {
            Sender = sender;
            _uploadTime = uploadTime;
        }

        /// <summary>
        /// Retira o caracter invalido % da string ({13BD82A2-2B82-49AD-8EAB-BC455F1C028A}%2e01.jpg)
        /// </summary>
        /// <param name="fileName"></param>
        private void UpdateFileName(ref string fileName)
        {
            // For example, a%2e01.jpg becomes a_2e01.jpg.
            fileName = fileName.Replace('%', '_');
        }

        public DocumentUploadMetadata Create(string fileName, string containerSuffix, string container, List<Certificate> destsCert, bool createShareLink)
        {
            UpdateFileName(ref fileName);
            byte[] cryptedContent;
            using (var documentContent = new MemoryStream())
            {
                // leaveOpen is true, so disposing the archive writes the zip's central directory
                // while documentContent stays usable for encryption below.
                using (var archive = new ZipArchive(documentContent, ZipArchiveMode.Create, true))
                {
                    var file = archive.CreateEntry("DOCUMENT", CompressionLevel.Fastest);

                    using (var entryStream = file.Open())
                    {
                        // Content is rewound so the whole stream is copied even if it was read
                        // earlier; a null or non-seekable Content throws here.
                        Content.Seek(0, SeekOrigin.Begin);
                        Content.CopyTo(entryStream);

                    }
                }

                // CryptStream rewinds documentContent itself and fills the inherited
                // SecurityHeaderContents field. Passing false encrypts for each destination
                // certificate rather than for the source.
                cryptedContent = CryptStream(documentContent, destsCert, out SecurityHeaderContents, false);
            }

            // Identifiers are joined with commas, so A and B give "A,B". An empty list gives an
            // empty string and Shared is false.
            var destination = string.Join(",", destsCert.Select(c => c.Identifier).ToArray());

            return new DocumentUploadMetadata
            {
                Client = Sender,
                MessageEncrypted = cryptedContent,
                SecurityHeader = SecurityHeaderContents,
                ContainerSuffix = containerSuffix,
                UploadedOn = _uploadTime,
                FileName = fileName,
                Container = container,
                Destination = destination,
                Shared = destsCert.Count > 1,
                CreateSharedLink = createShareLink
            };
        }
        #endregion

        #region " IDisposable Members "

        private bool _disposed;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases only the Content stream, and only when called from Dispose. _disposed turns
        /// repeat calls into no-ops.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                    if (_content != null)
                    {
                        _content.Close();
                        _content.Dispose();
                        _content = null;
                    }

                _disposed = true;
            }
        }
        #endregion
    }
}
