using System.Security.Cryptography;

namespace Security.Library.Library
{
    /// <summary>
    /// The .NET RSAKeyValue XML (Base64 fields), the format of the keys already stored on the
    /// server. Both runtimes have it natively.
    /// </summary>
    public static class RSACryptoServiceProviderExtensions
    {
        public static string ToXmlString(RSA rsa, bool includePrivateParameters) => rsa.ToXmlString(includePrivateParameters);

        public static void FromXmlStringExtension(this RSACryptoServiceProvider rsa, string xmlString) => rsa.FromXmlString(xmlString);
    }
}
