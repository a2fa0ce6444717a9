/*
 * Checks the cryptography in Security.Library. This covers creating a key pair and logging in with
 * it through CertificateServices, changing the password and saving a recovery key,
 * password-derived keys, every symmetric provider, RSA encryption with a certificate, scrypt
 * against known output, and the error on a wrong key. Logins go through User and Session, which
 * keep one process-wide session, so each test that needs a user logs in first.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Security.Library.Library;
using Xunit;

namespace Security.Library.Tests
{
    public class CryptoTests
    {
        [Fact]
        public void L1_KeyPairLoginPasswordChangeAndBackup()
        {
            var services = Session.Services;
            // keys[0] is the private key XML. The User constructor encrypts it with AES under
            // scrypt of Session.Password and a fresh PkSalt, as activation stores it.
            var keys = services.CreatePrivateKey(null, null);
            var carol = new User("carol1", keys[0], services.GetLastLoggedPublicKey());
            // Logging in decrypts that key, so afterwards the services hold keys[0] and report
            // carol1 as the identity.
            carol.Login(Session.Password);

            Assert.Equal(CryptographyUtility.GetBytes(keys[0]), services.GetPrivateKey());
            Assert.Equal("carol1", Util.HardwareIdentification);
            // Only the logged-in id passes the certificate check.
            Assert.False(services.IsCertificateLoginRequired("carol1", false));
            Assert.True(services.LoginCertificate("carol1"));
            // Carol's session is not another user's.
            Assert.True(services.IsCertificateLoginRequired("bobby1", false));
            Assert.False(services.LoginCertificate("bobby1"));

            // The key comes back re-encrypted under the new password, with the new password hash.
            services.SetPassword("carol1", Session.Secure(Session.Password), Session.Secure("new password 8"), out var newPk, out var newHash);
            Assert.Equal(Cryptographer.GetPasswordDerivedBytes("new password 8", carol.PassSalt), newHash);
            Assert.Equal(keys[0], CryptographyUtility.GetString(Cryptographer.DecryptSymmetric(SymmetricCryptoServiceProvider.Rijndael, newPk, Cryptographer.GetPasswordDerivedBytes("new password 8", carol.PkSalt))));

            // The recovery key opens with the user id.
            var backup = services.SaveUserKey("carol1");
            Assert.Equal(keys[0], CryptographyUtility.GetString(Cryptographer.DecryptSymmetric(SymmetricCryptoServiceProvider.Rijndael, backup, Cryptographer.GetPasswordDerivedBytes("carol1", carol.PassSalt))));
        }

        [Fact]
        public void WrongPasswordFailsLogin()
        {
            Session.LoginAs(Session.Alice);
            // Login clears Session.Current before it tries, so after this failure Current stays
            // null and the next LoginAs logs in again, even as Alice.
            Assert.Throws<CryptographicException>(() => Session.Bob.Login("wrong password"));
            // The failed login leaves Alice's session as it was.
            Assert.Equal("alice1", Util.HardwareIdentification);
            Assert.Equal(CryptographyUtility.GetBytes(Session.Alice.PrivateXml), Session.Services.GetPrivateKey());
        }

        [Fact]
        public void L2_DerivedKeysAndCiphers()
        {
            var salt = Cryptographer.CreateSalt();
            var key = Cryptographer.GetPasswordDerivedBytes("pw", salt);
            // The derived key is 32 bytes and serves as the key for every provider below.
            Assert.Equal(32, key.Length);
            // The fast derivation must give the same bytes from a SecureString as from a plain
            // string.
            Assert.Equal(Cryptographer.GetPasswordDerivedBytesFast(Session.Secure("pw"), salt), Cryptographer.GetPasswordDerivedBytesFast("pw", salt));

            // Each enum member must round-trip text both with the derived key and with the
            // overload that takes no key.
            foreach (SymmetricCryptoServiceProvider provider in Enum.GetValues(typeof(SymmetricCryptoServiceProvider)))
            {
                Assert.Equal("secret", Cryptographer.DecryptSymmetric(provider, Cryptographer.EncryptSymmetric(provider, "secret", key), key));
                Assert.Equal("built-in key", Cryptographer.DecryptSymmetric(provider, Cryptographer.EncryptSymmetric(provider, "built-in key")));
            }

            var data = Encoding.UTF8.GetBytes("challenge");
            // Encrypting with the certificate's public key must be undone by the private key XML
            // of the same user.
            var encrypted = Cryptographer.EncryptAsymmetricSimple(Session.Alice.Certificate.PublicKey, data);
            Assert.Equal(data, Cryptographer.DecryptAsymmetricSimple(CryptographyUtility.GetBytes(Session.Alice.PrivateXml), encrypted));
        }

        [Fact]
        public void ScryptMatchesRfc7914()
        {
            // The derived bytes are the server-side password hash: they must be standard scrypt.
            var output = new byte[64];
            // The expected hex is the known result for these inputs and settings. Any change in
            // the mixing, or in how the 64 bytes are filled, makes the comparison fail.
            SCrypt.ComputeKey(Encoding.ASCII.GetBytes("password"), Encoding.ASCII.GetBytes("NaCl"), 1024, 8, 16, null, output);
            Assert.Equal("fdbabe1c9d3472007856e7190d01e9fe7c6ad7cbc8237830e77376634b3731622eaf30d92e22a3886ff109279d9830dac727afb94a83ee6d8360cbdfa2cc0640",
                string.Concat(output.Select(b => b.ToString("x2"))));
        }

        [Theory]
        [InlineData(SymmetricCryptoServiceProvider.AES)]
        [InlineData(SymmetricCryptoServiceProvider.TripleDES)]
        public void WrongKeyThrows(SymmetricCryptoServiceProvider provider)
        {
            // Forty zero bytes are encrypted under one random key and opened with another. The
            // failure must surface as a CryptographicException carrying ERR_0001, not as wrong
            // plaintext.
            var encrypted = Cryptographer.EncryptSymmetric(provider, new byte[40], Cryptographer.CreateSalt());
            var error = Assert.Throws<CryptographicException>(() => Cryptographer.DecryptSymmetric(provider, encrypted, Cryptographer.CreateSalt()));
            Assert.Equal("ERR_0001", error.Message);
        }

        [Fact]
        public void AesAndRijndaelReadEachOther()
        {
            // Activation writes the private key with AES; login reads it with Rijndael.
            var key = Cryptographer.CreateSalt();
            var plain = Encoding.UTF8.GetBytes("private key xml");
            // Both directions are checked, so data written by either provider stays readable by
            // the other.
            Assert.Equal(plain, Cryptographer.DecryptSymmetric(SymmetricCryptoServiceProvider.Rijndael, Cryptographer.EncryptSymmetric(SymmetricCryptoServiceProvider.AES, plain, key), key));
            Assert.Equal(plain, Cryptographer.DecryptSymmetric(SymmetricCryptoServiceProvider.AES, Cryptographer.EncryptSymmetric(SymmetricCryptoServiceProvider.Rijndael, plain, key), key));
        }
    }
}
