/*
 * Keeps one in-memory login session for the virtual key store. The session holds the logged-in
 * user, the public key, the salts, the login time, and the decrypted private key when no external
 * key service is set. AssertLogin opens a session by decrypting the user's private key with a
 * scrypt-derived password key, while AssertLoginMobile opens one without any decryption. LoginUser
 * and GetUserIdentification both go through IsLoginRequired, which ends sessions older than 23
 * hours. SetPassword re-encrypts the private key held here, so it needs a session opened by
 * AssertLogin without AsymmetricKeyStrategy.
 */
using System;
using System.Security;
using System.Security.Cryptography;
using Security.Library.Library;

namespace Security.Library
{
    /// <summary>
    /// This class was created to manage the key pairs when CSP = VaultVirtualServer (e.g. when the certificate is not stored in the token and the key pair is
    /// obtained from another source).
    /// When a method in CertificateServices gets invoked, CertificateServices redirects the call to the right CSP (when that CSP = VaultVirtualServer),
    /// which is in this case the CertificateVirtual class. 
    /// </summary>
    public class CertificateVirtual : IDisposable
    {
        /// <summary>
        /// USER marks that no one is logged in. IsLoginRequired treats this value as never logged
        /// in, even if a caller passes it.
        /// </summary>
        private string _lastLoggedUser = "USER";
        private byte[] _lastLoggedEntropy;
        private byte[] _lastLoggedPrivateKey;
        private byte[] _lastLoggedPrivateKeySalt;
        private byte[] _lastLoggedPasswordSalt;
        private byte[] _lastLoggedPublicKey;
        /// <summary>
        /// UTC time of the last login. Before any login it is default(DateTime), which is always
        /// more than 23 hours ago.
        /// </summary>
        private DateTime _lastLoggedTime;
        private static readonly object SyncRoot = new object();
        /// <summary>
        /// Dispose sets this to null, so the next read of Instance builds a store with an empty
        /// session.
        /// </summary>
        private static volatile CertificateVirtual _instance;

        private CertificateVirtual() { }

        public static CertificateVirtual Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (SyncRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new CertificateVirtual();
                        }
                    }
                }
                return _instance;
            }
        }

        private string CreatePrivateAndPublicKey(CryptoParameters cryptoParameters, out byte[] publicKey)
        {
            // 	Do not persist the key in CSP and for extra-security make it an ephemeral key (CspProviderFlags.CreateEphemeralKey)
            var cspParameters = new CspParameters((int)cryptoParameters.ProviderType, CSPProvider.Enhanced.GetDescription())
            { Flags = CspProviderFlags.CreateEphemeralKey | CspProviderFlags.UseDefaultKeyContainer };

            // KeySize comes straight from the parameters. ProviderType selects the CSP family, and
            // the provider name is the Description attribute of CSPProvider.Enhanced.
            using (var eRSACryptoServiceProvider = new RSACryptoServiceProvider(cryptoParameters.KeySize, cspParameters))
            {
                eRSACryptoServiceProvider.PersistKeyInCsp = false;
                // This is the public half only, as UTF-16 bytes of its XML. The private XML
                // returned next holds both halves and stays a string.
                publicKey = CryptographyUtility.GetBytes(RSACryptoServiceProviderExtensions.ToXmlString(eRSACryptoServiceProvider, false));
                return RSACryptoServiceProviderExtensions.ToXmlString(eRSACryptoServiceProvider, true);
            }
        }

        internal void StartService()
        {
            // empty because this CSP =  VaultVirtualServer => we don't need a startup service
        }
        internal void StopService()
        {
            // empty because this CSP =  VaultVirtualServer => we don't need a stop service
        }
        internal string[] CreateKeys(CryptoParameters cryptoParameters)
        {
            // The out argument replaces the session's public key even though no login happens
            // here. Index 1 is always null.
            return new[] { CreatePrivateAndPublicKey(cryptoParameters, out _lastLoggedPublicKey), null};
        }
        internal byte[] GetLastLoggedPrivateKey()
        {
            return _lastLoggedPrivateKey;
        }
        internal byte[] GetLastLoggedEntropy()
        {
            return _lastLoggedEntropy;
        }
        internal byte[] GetLastLoggedPublicKey()
        {
            return _lastLoggedPublicKey;
        }
        internal bool IsUserConnected(string tokenSerialNumber)
        {
            return true;
        }
        internal bool IsLoginRequired(string userIdentification, bool forceLogin)
        {
            // Only the user of the current session can be logged in.
            if (userIdentification == "USER" || userIdentification != _lastLoggedUser)
            {
                return true;
            }
            // Worked case: a login at 10:00 UTC gives false until 09:00 the next day. After that,
            // or whenever forceLogin is set, every session field is cleared, and later calls
            // return true at the USER check.
            if (forceLogin || _lastLoggedTime.AddHours(23) < DateTime.UtcNow)
            {
                _lastLoggedPrivateKey = null;
                _lastLoggedPublicKey = null;
                _lastLoggedUser = "USER";
                _lastLoggedPasswordSalt = null;
                _lastLoggedPrivateKeySalt = null;
                _lastLoggedEntropy = null;
                return true;
            }
            return false;
        }
        /// <summary>
        /// pk is decrypted before any session field is written, so a wrong password that throws
        /// leaves the earlier session as it was.
        /// </summary>
        internal void AssertLogin(string user, byte[] pk, byte[] pkSalt, byte[] publicKey, SecureString password, bool isExpired, byte[] passSalt)
        {
            var passwordDerivedBytes = Cryptographer.GetPasswordDerivedBytes(password, pkSalt);
            var pkInternal = Cryptographer.DecryptSymmetric(SymmetricCryptoServiceProvider.Rijndael, pk, passwordDerivedBytes);

            // From here on the session belongs to user. These fields stay written even if the key
            // import below fails and throws.
            _lastLoggedPasswordSalt = passSalt;
            _lastLoggedPrivateKeySalt = pkSalt;
            _lastLoggedPublicKey = publicKey;
            _lastLoggedUser = user;
            _lastLoggedTime = DateTime.UtcNow;

            if (CertificateServices.AsymmetricKeyStrategy != null)
            {
                // The decrypted key goes to the external service, and neither the key nor its salt
                // is kept here. GetPrivateKey therefore returns null, and SetPassword has no key
                // to re-encrypt.
                if (!CertificateServices.AsymmetricKeyStrategy.ImportKeyIntoStore(pkInternal))
                {
                    throw new ApplicationException("Problem importing key to IUserKeyService.");
                }

                _lastLoggedPrivateKey = null;
                _lastLoggedPrivateKeySalt = null;
            }
            else
            {
                _lastLoggedPrivateKey = pkInternal;
            }

            if (isExpired)
            {
                // Backdating by 24 hours puts the login past the 23-hour limit, so the next
                // IsLoginRequired for this user ends the session. For example, a login at 10:00 is
                // recorded as 10:00 the day before.
                _lastLoggedTime = _lastLoggedTime.AddHours(-24);
            }
        }
        internal void AssertLoginMobile(string user, byte[] pk, byte[] pkSalt, byte[] publicKey)
        {
            if (CertificateServices.AsymmetricKeyStrategy != null)
            {
                // With a key service the private key already lives there, so passing one here is
                // rejected rather than silently stored.
                if (pk != null || pkSalt != null)
                {
                    throw new ArgumentException("Don't send pk and pkSalt as they are not necessary when IUserKeyService is implemented.");
                }

                if (!CertificateServices.AsymmetricKeyStrategy.IsKeyInStore())
                {
                    throw new ApplicationException("User key not found in IUserKeyService.");
                }
            }

            // Without a key service, pk is stored as passed. CertificateServices passes null, so
            // no private key is held after a mobile login.
            _lastLoggedPrivateKey = pk;
            _lastLoggedPrivateKeySalt = pkSalt;
            _lastLoggedPublicKey = publicKey;
            _lastLoggedUser = user;
            _lastLoggedTime = DateTime.UtcNow;
        }
        internal bool IsPinCountLow(string userIdentification)
        {
            return false;
        }
        internal bool IsPinFinalTry(string userIdentification)
        {
            return false;
        }
        internal bool IsPinLocked(string userIdentification)
        {
            return false;
        }
        internal bool IsPinToBeChanged(string userIdentification)
        {
            return false;
        }
        internal int MaxPinLenght(string userIdentification)
        {
            return 16;
        }
        internal int MinPinLenght(string userIdentification)
        {
            return 6;
        }
        /// <summary>
        /// Succeeds only while this same user has a live session; the pin plays no part in the
        /// check.
        /// </summary>
        internal bool LoginUser(string userIdentification, SecureString pin)
        {
            if (IsLoginRequired(userIdentification, false))
            {
                return false;
            }
            return true;
        }
        internal byte[] SetPassword(string userIdentification, SecureString oldpin, SecureString newpin, out byte[] encryptedPK, out byte[] passwordNewKDF)
        {
            // result comes from the old password with the password salt and goes back to the
            // caller. passwordNewKDF is the same derivation applied to the new password.
            var result = Cryptographer.GetPasswordDerivedBytes(oldpin, _lastLoggedPasswordSalt);
            passwordNewKDF = Cryptographer.GetPasswordDerivedBytes(newpin, _lastLoggedPasswordSalt);

            // The private key is encrypted under the new password with the private-key salt, which
            // is what AssertLogin derives when it decrypts. When no key is held, EncryptSymmetric
            // throws ArgumentNullException.
            var derivedBytes = Cryptographer.GetPasswordDerivedBytes(newpin, _lastLoggedPrivateKeySalt);
            var pk = _lastLoggedPrivateKey;
            encryptedPK = Cryptographer.EncryptSymmetric(SymmetricCryptoServiceProvider.Rijndael, pk, derivedBytes);

            // Logging in again with the new ciphertext checks that it decrypts, and restarts the
            // 23-hour window. newpin is passed as a copy.
            AssertLogin(userIdentification, encryptedPK, _lastLoggedPrivateKeySalt, _lastLoggedPublicKey, newpin.Copy(), false, _lastLoggedPasswordSalt);

            return result;
        }
        internal byte[] SaveUserKey(string userIdentification)
        {
            var derivedBytes = Cryptographer.GetPasswordDerivedBytes(userIdentification, _lastLoggedPasswordSalt);
            var pk = _lastLoggedPrivateKey;
            var encryptedPK = Cryptographer.EncryptSymmetric(SymmetricCryptoServiceProvider.Rijndael, pk, derivedBytes);
            return encryptedPK;
        }
        internal string GetUserIdentification()
        {
            // With no live session, or with one past 23 hours (which this call clears), USER is
            // returned.
            if (IsLoginRequired(_lastLoggedUser, false))
            {
                return "USER";
            }
            return _lastLoggedUser;
        }

        /// <summary>
        /// Only the singleton reference is dropped; this object's fields are left as they are.
        /// CertificateServices reruns Initialize afterwards to obtain a fresh instance.
        /// </summary>
        public void Dispose()
        {
            _instance = null;
            GC.SuppressFinalize(this);
        }
    }
}
