/*
 * Value type whose Provider drives dispatch in CertificateServices, and whose ProviderType and
 * KeySize shape key generation.
 */
namespace Security.Library
{
    public struct CryptoParameters
    {
        public CSPIssuer Issuer { get; set; }  
        public CSPProviderType ProviderType { get; set; }
        public CSPProvider Provider { get; set; }
        public string Container { get; set; }
        public int KeySize { get; set; }
        public const string MessageVaultContainer = "MessageVault";
    }
}
