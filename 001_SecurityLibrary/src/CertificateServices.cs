/*
 * Gives the program one process-wide certificate service that forwards each request to a backing
 * key store chosen by CryptoParameters.Provider. Instance builds the object on first use from
 * Util's parameters, application name and culture. Initialize stores them and, for
 * VaultVirtualServer, takes the CertificateVirtual singleton, which holds the logged-in session.
 * Most methods switch on the provider, call the matching CertificateVirtual member, and throw
 * ApplicationException with the key Error_CSPNotConfigured for any provider they do not list. A
 * session is opened through AssertLogin or AssertLoginMobile; until then, key reads, PIN changes
 * and login checks have no session to work from.
 */
using System;
using System.Globalization;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

namespace Security.Library
{
    public class CertificateServices : IDisposable
    {
        /// <summary>
        /// Backing session store. It is assigned only when the provider is VaultVirtualServer, and
        /// Dispose sets it to null before Initialize fetches a fresh one.
        /// </summary>
        private CertificateVirtual _certificateVirtual;
        /// <summary>
        /// Set by Initialize. CryptoParameters is a struct, so this field is a copy, and later
        /// changes to the caller's value do not reach it.
        /// </summary>
        private CryptoParameters _parameters;
        /// <summary>
        /// Read only by Dispose, which reruns Initialize with the same name and culture.
        /// </summary>
        private string _applicationName;
        private CultureInfo _cultureInfo;

        private static readonly object SyncRoot = new object();
        /// <summary>
        /// Marked volatile so that the unlocked null check in Instance sees a fully built object
        /// once it is published.
        /// </summary>
        private static volatile CertificateServices _instance;

        private CertificateServices()
        {
        }

        public static CertificateServices Instance
        {
            get
            {
                // The outer check skips the lock once an instance exists. The inner check, taken
                // under the lock, stops two threads that both saw null from each building an
                // instance.
                if (_instance == null)
                {
                    lock (SyncRoot)
                    {
                        if (_instance == null)
                        {
                            // Initialize runs inside the lock and before the instance is published,
                            // so no caller sees one without parameters, culture and backing store,
                            // and a failed Initialize leaves none behind.
                            var instance = new CertificateServices();
                            instance.Initialize(Util.CryptoParameters, Util.ApplicationName, Util.Culture);
                            _instance = instance;
                        }
                    }
                }
                return _instance;
            }
        }
        /// <summary>
        /// When set, AssertLogin hands each decrypted private key to this service instead of
        /// keeping it in memory, and AssertLoginMobile requires the key to be in it already. The
        /// property is static, so it applies to every session.
        /// </summary>
        public static IUserKeyService AsymmetricKeyStrategy { get; set; }
        /// <summary>
        /// Any provider other than VaultVirtualServer leaves _certificateVirtual as it was, which
        /// is null on the first call. The culture is set on the calling thread only; for the
        /// Instance getter, that is the thread that first reads Instance.
        /// </summary>
        public void Initialize(CryptoParameters parameters, string applicationName, CultureInfo cultureInfo)
        {
            _parameters = parameters;
            _applicationName = applicationName;
            _cultureInfo = cultureInfo;
            switch (_parameters.Provider)
            {
                case CSPProvider.VaultVirtualServer:
                    _certificateVirtual = CertificateVirtual.Instance;
                    break;
            }
            Thread.CurrentThread.CurrentUICulture = _cultureInfo;
            Thread.CurrentThread.CurrentCulture = _cultureInfo;
        }
        /// <summary>
        /// Only VaultVirtualServer is accepted here. FinalizeCertificateService also accepts
        /// SafeNet, SafeSign and WatchData, and does nothing for them.
        /// </summary>
        public void InitializeCertificateService()
        {
            var provider = _parameters.Provider;

            if (provider == CSPProvider.VaultVirtualServer)
                _certificateVirtual.StartService();
            else
                throw new ApplicationException("Error_CSPNotConfigured");
        }
        public void FinalizeCertificateService()
        {
            var provider = _parameters.Provider;
            switch (provider)
            {
                case CSPProvider.VaultVirtualServer:
                    _certificateVirtual.StopService();
                    break;
                case CSPProvider.SafeNet:
                case CSPProvider.SafeSign:
                case CSPProvider.WatchData:
                    break;
                default:
                    throw new ApplicationException("Error_CSPNotConfigured");
            }
        }
        /// <summary>
        /// userIDs and subject are not read. The result holds the new private key as an RSA XML
        /// string at index 0 and null at index 1, and the matching public key becomes the store's
        /// last logged public key.
        /// </summary>
        public string[] CreatePrivateKey(string[] userIDs, string subject)
        {
            switch (_parameters.Provider)
            {
                case CSPProvider.VaultVirtualServer:
                case CSPProvider.SafeNet:
                case CSPProvider.SafeSign:
                case CSPProvider.WatchData:
                {
                    return _certificateVirtual.CreateKeys(_parameters);
                }
                default:
                    throw new ApplicationException("Error_CSPNotConfigured");
            }
        }
        public void InstallCertificateOnToken(string tokenIdentification, X509Certificate2 certificate)
        {
            var provider = _parameters.Provider;
            switch (provider)
            {
                case CSPProvider.VaultVirtualServer:
                case CSPProvider.SafeNet:
                case CSPProvider.WatchData:
                    break;
                default:
                    throw new ApplicationException("Error_CSPNotConfigured");
            }
        }
        /// <summary>
        /// Returns the public key from the current session or from the last CreatePrivateKey,
        /// whichever set it later. It is null before either has run.
        /// </summary>
        public byte[] GetLastLoggedPublicKey()
        {
            if (_parameters.Provider == CSPProvider.VaultVirtualServer)
            {
                return _certificateVirtual.GetLastLoggedPublicKey();
            }
            throw new ApplicationException("Error_CSPNotConfigured");
        }
        /// <summary>
        /// For other providers this returns null instead of throwing. Under VaultVirtualServer it
        /// is also null when no session is live, or when AsymmetricKeyStrategy took the key at
        /// login.
        /// </summary>
        public byte[] GetPrivateKey()
        {
            switch (_parameters.Provider)
            {
                case CSPProvider.VaultVirtualServer:
                {
                    return _certificateVirtual.GetLastLoggedPrivateKey();
                }
                default:
                    return null;
            }
        }
        internal byte[] GetPrivateKeyEntropy()
        {
            switch (_parameters.Provider)
            {
                case CSPProvider.VaultVirtualServer:
                {
                    return _certificateVirtual.GetLastLoggedEntropy();
                }
                default:
                    return null;
            }
        }
        internal SecureString GetLastLoggedPrivateKeyPin()
        {
            switch (_parameters.Provider)
            {
                default:
                    return null;
            }
        }
        /// <summary>
        /// For VaultVirtualServer, the store reports every user as connected.
        /// </summary>
        public bool IsCertificateHardwareConnected(string userIdentification)
        {
            switch (_parameters.Provider)
            {
                case CSPProvider.VaultVirtualServer:
                case CSPProvider.SafeNet:
                case CSPProvider.SafeSign:
                case CSPProvider.WatchData:
                {
                    return _certificateVirtual.IsUserConnected(userIdentification);
                }
                default:
                    throw new ApplicationException("Error_CSPNotConfigured");
            }
        }
        /// <summary>
        /// The result is true when no one is logged in, when another user is logged in, or when the
        /// session is older than 23 hours or forceLogin is set. In the last two cases the stored
        /// session is also wiped.
        /// </summary>
        public bool IsCertificateLoginRequired(string userIdentification, bool forceLogin)
        {
            switch (_parameters.Provider)
            {
                case CSPProvider.VaultVirtualServer:
                case CSPProvider.SafeNet:
                case CSPProvider.SafeSign:
                case CSPProvider.WatchData:
                {
                    return _certificateVirtual.IsLoginRequired(userIdentification, forceLogin);
                }
                default:
                    throw new ApplicationException("Error_CSPNotConfigured");
            }
        }
        /// <summary>
        /// For VaultVirtualServer, this check and the three PIN-state checks after it always return
        /// false.
        /// </summary>
        public bool IsPinCountLow(string userIdentification)
        {
            switch (_parameters.Provider)
            {
                case CSPProvider.VaultVirtualServer:
                case CSPProvider.SafeNet:
                case CSPProvider.SafeSign:
                case CSPProvider.WatchData:
                {
                    return _certificateVirtual.IsPinCountLow(userIdentification);
                }
                default:
                    throw new ApplicationException("Error_CSPNotConfigured");
            }
        }
        public bool IsPinFinalTry(string userIdentification)
        {
            switch (_parameters.Provider)
            {
                case CSPProvider.VaultVirtualServer:
                case CSPProvider.SafeNet:
                case CSPProvider.SafeSign:
                case CSPProvider.WatchData:
                {
                    return _certificateVirtual.IsPinFinalTry(userIdentification);
                }
                default:
                    throw new ApplicationException("Error_CSPNotConfigured");
            }
        }
        public bool IsPinLocked(string userIdentification)
        {
            switch (_parameters.Provider)
            {
                case CSPProvider.VaultVirtualServer:
                case CSPProvider.SafeNet:
                case CSPProvider.SafeSign:
                case CSPProvider.WatchData:
                {
                    return _certificateVirtual.IsPinLocked(userIdentification);
                }
                default:
                    throw new ApplicationException("Error_CSPNotConfigured");
            }
        }
        public bool IsPinToBeChanged(string userIdentification)
        {
            switch (_parameters.Provider)
            {
                case CSPProvider.VaultVirtualServer:
                case CSPProvider.SafeNet:
                case CSPProvider.SafeSign:
                case CSPProvider.WatchData:
                {
                    return _certificateVirtual.IsPinToBeChanged(userIdentification);
                }
                default:
                    throw new ApplicationException("Error_CSPNotConfigured");
            }
        }
        /// <summary>
        /// For VaultVirtualServer the limits are fixed, at 16 here and 6 in MinPinLenght, whatever
        /// the user.
        /// </summary>
        public int MaxPinLenght(string userIdentification)
        {
            switch (_parameters.Provider)
            {
                case CSPProvider.VaultVirtualServer:
                case CSPProvider.SafeNet:
                case CSPProvider.SafeSign:
                case CSPProvider.WatchData:
                {
                    return _certificateVirtual.MaxPinLenght(userIdentification);
                }
                default:
                    throw new ApplicationException("Error_CSPNotConfigured");
            }
        }
        public int MinPinLenght(string userIdentification)
        {
            switch (_parameters.Provider)
            {
                case CSPProvider.VaultVirtualServer:
                case CSPProvider.SafeNet:
                case CSPProvider.SafeSign:
                case CSPProvider.WatchData:
                {
                    return _certificateVirtual.MinPinLenght(userIdentification);
                }
                default:
                    throw new ApplicationException("Error_CSPNotConfigured");
            }
        }
        public bool LoginCertificate(string userIdentification)
        {
            return LoginCertificate(userIdentification, null);        
        }
        /// <summary>
        /// For VaultVirtualServer the outcome depends only on the session opened by an earlier
        /// AssertLogin. It is true while that same user is logged in and the session is under 23
        /// hours old, and false otherwise.
        /// </summary>
        public bool LoginCertificate(string userIdentification, SecureString password)
        {
            switch (_parameters.Provider)
            {
                case CSPProvider.VaultVirtualServer:
                case CSPProvider.SafeNet:
                case CSPProvider.SafeSign:
                case CSPProvider.WatchData:
                {
                    return _certificateVirtual.LoginUser(userIdentification, password);
                }
                default:
                    throw new ApplicationException("Error_CSPNotConfigured");
            }
        }
        /// <summary>
        /// Returns the old password's derived bytes under the session's password salt.
        /// passwordNewKDF receives the new password's derived bytes under the same salt, and
        /// encryptedPK receives the private key re-encrypted for the new password. The store then
        /// logs in again with that new ciphertext.
        /// </summary>
        public byte[] SetPassword(string userIdentification, SecureString oldpassword, SecureString newpassword, out byte[] encryptedPK, out byte[] passwordNewKDF)
        {
            encryptedPK = null;
            passwordNewKDF = null;
            switch (_parameters.Provider)
            {
                case CSPProvider.VaultVirtualServer:
                case CSPProvider.SafeNet:
                case CSPProvider.SafeSign:
                case CSPProvider.WatchData:
                {
                    return _certificateVirtual.SetPassword(userIdentification, oldpassword, newpassword, out encryptedPK, out passwordNewKDF);
                }
                default:
                    throw new ApplicationException("Error_CSPNotConfigured");
            }
        }
        public byte[] SaveUserKey(string userIdentification)
        {
            if (_parameters.Provider == CSPProvider.VaultVirtualServer)
            {
                return _certificateVirtual.SaveUserKey(userIdentification);
            }
            throw new ApplicationException("Error_CSPNotConfigured");
        }
        /// <summary>
        /// The password must decrypt pk with pkSalt. If it does not, the symmetric decrypt fails
        /// and the earlier session is left as it was.
        /// </summary>
        public void AssertLogin(string user, byte[] pk, byte[] pkSalt, byte[] publicKey, SecureString password, bool isExpired, byte[] passSalt)
        {
            if (_parameters.Provider == CSPProvider.VaultVirtualServer)
            {
                _certificateVirtual.AssertLogin(user, pk, pkSalt, publicKey, password, isExpired, passSalt);
                return;
            }

            throw new ApplicationException("Error_CSPNotConfigured");
        }

        public void AssertLoginMobile(string user, byte[] publicKey)
        {
            if (_parameters.Provider == CSPProvider.VaultVirtualServer)
            {
                // pk and pkSalt are sent as null, which the store requires when
                // AsymmetricKeyStrategy is set. Without a strategy, the session then holds no
                // private key.
                _certificateVirtual.AssertLoginMobile(user, null, null, publicKey);
                return;
            }

            throw new ApplicationException("Error_CSPNotConfigured");
        }
        /// <summary>
        /// An ApplicationException, including the not-configured one, passes through unchanged. Any
        /// other failure is wrapped under the key Error_LoadingUserIdentification.
        /// </summary>
        public string GetHardwareIdentification()
        {
            try
            {
                var provider = _parameters.Provider;
                switch (provider)
                {
                    case CSPProvider.VaultVirtualServer:
                    case CSPProvider.SafeNet:
                    case CSPProvider.SafeSign:
                    case CSPProvider.WatchData:
                        // Gives the logged-in user, or USER when no live session exists. The check
                        // behind it can itself expire and clear a session that is past 23 hours.
                        return _certificateVirtual.GetUserIdentification();
                    default:
                        throw new ApplicationException("Error_CSPNotConfigured");
                }
            }
            catch (ApplicationException) { throw; }
            catch (Exception e)
            {
                throw new ApplicationException("Error_LoadingUserIdentification", e);
            }
        }
        public void Dispose()
        {
            if (_certificateVirtual != null)
            {
                _certificateVirtual.Dispose();
                _certificateVirtual = null;
            }

            // For VaultVirtualServer, disposing the store cleared its singleton, so Initialize
            // picks up a new CertificateVirtual with no session. This service object stays usable
            // afterwards.
            Initialize(_parameters, _applicationName, _cultureInfo);
        }
    }
}
