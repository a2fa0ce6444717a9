using System.ComponentModel;

namespace Security.Library
{
    /// <summary>
    /// Each hardware provider is a case label of its own in CertificateServices, so the values
    /// must stay distinct. Only VaultVirtualServer gets a backing store.
    /// </summary>
    public enum CSPProvider
    {
        VaultVirtualServer,
        SafeNet,
        SafeSign,
        WatchData,
        // Only its description is read: it is the CSP name handed to CspParameters.
        [Description("Microsoft Enhanced RSA and AES Cryptographic Provider")]
        Enhanced,
        RSAEnhanced
    }

    /// <summary>
    /// Cast to int as CspParameters.ProviderType, so the values are the Windows PROV_* numbers.
    /// </summary>
    public enum CSPProviderType
    {
        RsaFull = 1,
        DsaSignatureUnknown = 3,
        RsaAes = 24
    }

    public enum CSPIssuer
    {
        Microsoft
    }

    /// <summary>
    /// Parsed by name from the server's status text. Offline is not the default (0), so an
    /// unknown text does not read as Offline.
    /// </summary>
    public enum ContactStatusEnum
    {
        Online,
        Offline
    }

    public enum MessageViewEnum
    {
        Sent,
        Received,
        Draft
    }

    /// <summary>
    /// Compared as int with ClientModel.Product; 0, the value of a model without one, is Free.
    /// </summary>
    public enum ProductEnum
    {
        Free = 0,
        Message = 1,
        Document = 2,
        Chat = 3,
        ChatMedia = 4
    }

    public enum SymmetricCryptoServiceProvider
    {
        AES,
        Rijndael,
        TripleDES
    }
}
