/*
 * LiteDB document for a cached certificate, keyed by UserIdentification through BsonId.
 */
using LiteDB;
using Xamarin.Essentials;

namespace Core
{
    public class CertificateModel
    {
        [BsonId]
        public string UserIdentification { get; set; }
        public byte[] Certificate { get; set; }
        public bool IsUser { get; set; }
    }
}
