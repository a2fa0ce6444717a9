namespace Security.Library
{
    /// <summary>
    /// An external store for the private key. When set on CertificateServices, the key never
    /// stays in memory and signing and decryption are handed to the store.
    /// </summary>
    public interface IUserKeyService
    {
        /// <summary>
        /// Receives the decrypted private key as UTF-16LE RSA XML.
        /// </summary>
        bool ImportKeyIntoStore(byte[] privateKey);

        bool IsKeyInStore();

        /// <summary>
        /// RSA PKCS#1 v1.5 over a SHA1 hash, the format receivers verify.
        /// </summary>
        byte[] Sign(byte[] data);

        /// <summary>
        /// Decrypts an RSA PKCS#1 v1.5 key-exchange blob.
        /// </summary>
        byte[] Decrypt(byte[] data);
    }
}
