/*
 * Value type carrying one document upload: owner, encrypted bytes and header, file and container
 * naming, destination and sharing options. Copies of it share the two byte arrays.
 */
using System;

namespace Security
{
    public struct DocumentUploadMetadata
    {
        public string Client;
        public byte[] MessageEncrypted;
        public byte[] SecurityHeader;
        public string RowKeyAndPermissions { get; set; }
        public string ContainerSuffix;
        public string FileName;
        public DateTime UploadedOn;
        public string Container;
        public string Destination;
        public bool Shared;

        public bool CreateSharedLink;

        public DateTime? ShareExpiration { get; set; }

        public bool IsFolderShare { get; set; }
    }
}
