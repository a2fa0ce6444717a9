using System.Globalization;
using System.Security;
using System.Security.Cryptography;
using Security.Library;
using Xunit;

// CertificateServices is one login session per process: tests that use it must not overlap.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Security.Library.Tests
{
    internal static class Session
    {
        public const string Password = "correct horse 7";

        // Util is set before anything reaches CertificateServices.Instance, which reads it once.
        private static readonly bool Configured = Configure();

        // 1024-bit keys: the V1 header has room for 128-byte key exchanges and signatures only.
        public static readonly User Alice = new User("alice1", new RSACryptoServiceProvider(1024));
        public static readonly User Bob = new User("bobby1", new RSACryptoServiceProvider(1024));

        public static User Current;

        public static CertificateServices Services => CertificateServices.Instance;

        public static bool Configure()
        {
            Util.CryptoParameters = new CryptoParameters { Provider = CSPProvider.VaultVirtualServer, Issuer = CSPIssuer.Microsoft, KeySize = 2048, Container = "", ProviderType = CSPProviderType.RsaFull };
            Util.Culture = CultureInfo.InvariantCulture;
            return true;
        }

        public static SecureString Secure(string text)
        {
            var secure = new SecureString();
            foreach (var c in text)
                secure.AppendChar(c);
            return secure;
        }

        public static void LoginAs(User user)
        {
            if (Current != user)
                user.Login(Password);
        }
    }

    /// <summary>
    /// A user as the server keeps it: the private key encrypted under scrypt(password, pkSalt), as
    /// activation writes it (AES).
    /// </summary>
    internal sealed class User
    {
        public readonly string Id;
        public readonly string PrivateXml;
        public readonly byte[] PublicKey;
        public readonly byte[] PkSalt = Cryptographer.CreateSalt();
        public readonly byte[] PassSalt = Cryptographer.CreateSalt();
        public readonly byte[] EncryptedPk;

        public User(string id, RSA rsa) : this(id, rsa.ToXmlString(true), CryptographyUtility.GetBytes(rsa.ToXmlString(false)))
        {
        }

        public User(string id, string privateXml, byte[] publicKey)
        {
            Id = id;
            PrivateXml = privateXml;
            PublicKey = publicKey;
            EncryptedPk = Cryptographer.EncryptSymmetric(SymmetricCryptoServiceProvider.AES, CryptographyUtility.GetBytes(privateXml), Cryptographer.GetPasswordDerivedBytes(Session.Password, PkSalt));
        }

        public Certificate Certificate => new Certificate(Id, PublicKey, Util.CryptoParameters);

        public void Login(string password)
        {
            Session.Current = null;
            Session.Services.AssertLogin(Id, EncryptedPk, PkSalt, PublicKey, Session.Secure(password), false, PassSalt);
            Session.Current = this;
        }
    }
}
