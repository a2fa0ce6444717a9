using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security;
using System.Text;
using Security;
using Security.Library;

// Alice makes a key pair, logs in and encrypts a document for Bob; Bob logs in and reads it.
internal static class Program
{
    /// <summary>
    /// The library settings are assigned first because CertificateServices.Instance reads them only
    /// once, on its first use.
    /// </summary>
    private static void Main()
    {
        // Only VaultVirtualServer gets a backing store, and the certificates and the symmetric
        // keys are built from these parameters.
        Util.CryptoParameters = new CryptoParameters { Provider = CSPProvider.VaultVirtualServer, Issuer = CSPIssuer.Microsoft, KeySize = 2048, Container = "", ProviderType = CSPProviderType.RsaFull };
        Util.Culture = CultureInfo.InvariantCulture;

        var alice = CreateAndLogin("alice", "alice's password");
        var bob = CreateAndLogin("bob", "bob's password");

        // Creating bob left bob logged in. The document is made with the logged-in user's keys, so
        // alice has to log in again.
        Login("alice");
        DocumentUploadMetadata upload;
        using (var factory = new DocumentFactory(alice) { Content = new MemoryStream(Encoding.UTF8.GetBytes("Hello Bob, this is for your eyes only.")) })
        {
            factory.Initialize("alice", DateTime.UtcNow);
            upload = factory.Create("note.txt", "", "documents", new List<Certificate> { bob }, false);
        }
        Console.WriteLine($"Encrypted {upload.FileName} for {upload.Destination}: {upload.MessageEncrypted.Length} bytes, header {upload.SecurityHeader.Length} bytes");

        // The message key is decrypted with the logged-in user's private key, so bob must be the
        // one logged in.
        Login("bob");
        using (var document = new DocumentStruct { SecurityHeader = upload.SecurityHeader, Content = upload.MessageEncrypted })
        {
            document.DecryptMessage(alice, bob);
            Console.WriteLine("Decrypted by bob: " + new StreamReader(document.GetMessageContent()).ReadToEnd());
        }
    }

    /// <summary>
    /// Per user, the private key encrypted under the password with its salt, the public key, and a
    /// second salt for login. The password is kept so Login can enter it again.
    /// </summary>
    private static readonly Dictionary<string, (byte[] pk, byte[] pkSalt, byte[] publicKey, string password, byte[] passSalt)> Server =
        new Dictionary<string, (byte[], byte[], byte[], string, byte[])>();

    /// <summary>
    /// What activation does: a new key pair, the private key encrypted under the password
    /// (what the server keeps), then the first login.
    /// </summary>
    private static Certificate CreateAndLogin(string user, string password)
    {
        var privateKey = CertificateServices.Instance.CreatePrivateKey(null, null)[0];
        var publicKey = CertificateServices.Instance.GetLastLoggedPublicKey();
        var pkSalt = Cryptographer.CreateSalt();
        // Written with AES. Login reads it back with Rijndael, which works because both are the
        // same cipher in SymmetricCryptoProviderFactory.
        var pk = Cryptographer.EncryptSymmetric(SymmetricCryptoServiceProvider.AES, CryptographyUtility.GetBytes(privateKey), Cryptographer.GetPasswordDerivedBytes(password, pkSalt));
        // The second salt is separate from pkSalt.
        Server[user] = (pk, pkSalt, publicKey, password, Cryptographer.CreateSalt());
        Login(user);
        return new Certificate(user, publicKey, Util.CryptoParameters);
    }

    private static void Login(string user)
    {
        var stored = Server[user];
        // AssertLogin takes a SecureString, so the stored password is copied in one character at a
        // time.
        var password = new SecureString();
        foreach (var c in stored.password)
            password.AppendChar(c);
        CertificateServices.Instance.AssertLogin(user, stored.pk, stored.pkSalt, stored.publicKey, password, false, stored.passSalt);
        Console.WriteLine("Logged in: " + Util.HardwareIdentification);
    }
}
