/*
 * Keeps the signed-in user's session on the device and renews it. StoreAccessAsync writes the
 * password to SecureStorage under "sek" and the rest to Preferences, encrypted with a key derived
 * from that password. Every later read therefore calls GetEncryptKeyAsync first, and
 * StoreAccessAsync must have run before any getter returns usable data.
 * GetAuthorizationHeaderAsync serves the stored Caller/DeviceId pair while the stored validity
 * lasts, and otherwise replays the begin, password and finish exchange under a process-wide
 * semaphore. Access tokens are checked separately through IJwtService and replaced through the
 * refresh endpoint.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Security.Library;
using Xamarin.Essentials;
using Xamarin.Forms;
using DevicePlatform = Xamarin.Essentials.DevicePlatform;

namespace Core
{
    public class AuthorizationService : IAuthorizationService
    {
        /// <summary>
        /// Static, so all instances share one gate; a count of 1 lets only one renewal run at a
        /// time in the process.
        /// </summary>
        private static readonly SemaphoreSlim _renewSemaphoreSlim = new SemaphoreSlim(1, 1);

        private readonly IHttpApiRequest _httpApiRequest;
        private readonly IDeviceService _deviceService;
        private readonly IJwtService _jwtService;
        private readonly ILogger<AuthorizationService> _logger;

        public AuthorizationService(IHttpApiRequest httpApiRequest, IDeviceService deviceService, IJwtService jwtService, ILogger<AuthorizationService> logger)
        {
            _httpApiRequest = httpApiRequest;
            _deviceService = deviceService;
            _jwtService = jwtService;
            _logger = logger;
        }

        /// <inheritdoc />
        public async Task StoreAccessAsync(string loggedUserKey, string authSessionKey, string deviceId, string email, string password, DateTime valid, byte[] privateKey, byte[] privateKeySalt, byte[] passwordSalt, byte[] publicKey, string token, string refreshToken)
        {
            // The password must be stored first, because GetEncryptKeyAsync derives the key from
            // this very entry; the values below are then encrypted with the key for the new
            // password.
            await StoreAsync("sek", password);

            var encryptKey = await GetEncryptKeyAsync();
            Preferences.Set("luk", loggedUserKey.EncryptSymmetric(encryptKey));
            Preferences.Set("ask", authSessionKey.EncryptSymmetric(encryptKey));
            // Validity and device id are stored unencrypted. GetAuthorizationHeaderAsync compares
            // "dtk" with DateTime.UtcNow, so callers pass a UTC time.
            Preferences.Set("dtk", valid);
            Preferences.Set("dik", deviceId);
            Preferences.Set("uek", email.EncryptSymmetric(encryptKey));
            Preferences.Set("tk", token.EncryptSymmetric(encryptKey));
            Preferences.Set("rtk", refreshToken.EncryptSymmetric(encryptKey));

            // On UWP the four key blobs go to SecureStorage, each as Base64. Elsewhere they are
            // bundled into one JSON object, encrypted and kept under "usd".
            // RestoreUserCertificateAsync reads them back along the same platform split.
            if (Device.RuntimePlatform == "UWP")
            {
                await SecureStorage.SetAsync("privk", Convert.ToBase64String(privateKey));
                await SecureStorage.SetAsync("pks", Convert.ToBase64String(privateKeySalt));
                await SecureStorage.SetAsync("pubk", Convert.ToBase64String(publicKey));
                await SecureStorage.SetAsync("pst", Convert.ToBase64String(passwordSalt));
            }
            else
            {
                var dataToStore = new SecurityData(privateKey, privateKeySalt, passwordSalt, publicKey);
                Preferences.Set("usd", JsonConvert.SerializeObject(dataToStore).EncryptSymmetric(encryptKey));
            }
        }

        /// <inheritdoc />
        public async Task RestoreUserCertificateAsync()
        {
            // Does nothing unless both the stored password and the "luk" entry are non-empty, so
            // with nothing stored it returns without error.
            var pass = await GetStoreAsync("sek");
            var email = Preferences.Get("luk", string.Empty);
            if (!string.IsNullOrEmpty(pass) && !string.IsNullOrEmpty(email))
            {
                // Same derivation as GetEncryptKeyAsync, done inline from the password already
                // read.
                var derivedKey = Cryptographer.GetPasswordDerivedBytesFast(pass, Util.GetSecureFilesMasterKeyMobile());
                var userId = email.DecryptSymmetric(derivedKey);
                var password = SecurityHelper.ToSecureString(pass);
                if (DeviceInfo.Platform == Xamarin.Essentials.DevicePlatform.UWP)
                {
                    var pk = await SecureStorage.GetAsync("privk");
                    var pks = await SecureStorage.GetAsync("pks");
                    var pu = await SecureStorage.GetAsync("pubk");
                    var ps = await SecureStorage.GetAsync("pst");
                    // Loads the stored key material into CertificateServices.Instance. If any of
                    // the four SecureStorage entries is missing, GetAsync yields null and
                    // Convert.FromBase64String throws.
                    CertificateServices.Instance.AssertLogin(userId, Convert.FromBase64String(pk), Convert.FromBase64String(pks), Convert.FromBase64String(pu), password, false, passSalt: Convert.FromBase64String(ps));
                }
                else
                {
                    var sd = Preferences.Get("usd", string.Empty).DecryptSymmetric(derivedKey);
                    var data = JsonConvert.DeserializeObject<SecurityData>(sd);
                    CertificateServices.Instance.AssertLogin(userId, data.PrivateKey, data.PrivateKeySalt, data.PublicKey, password, false, passSalt: data.PasswordSalt);
                }
            }
        }

        /// <inheritdoc />
        public async Task<string> GetLoggedUserKeyAsync()
        {
            var encryptKey = await GetEncryptKeyAsync();
            // Decryption only matches if the "sek" password is the same one that was stored when
            // StoreAccessAsync wrote this entry.
            return Preferences.Get("luk", string.Empty).DecryptSymmetric(encryptKey);
        }

        /// <inheritdoc />
        public async Task<Dictionary<string, string>> GetAuthorizationHeaderAsync()
        {
            var encryptKey = await GetEncryptKeyAsync();
            var password = await GetStoreAsync("sek");
            var validity = Preferences.Get("dtk", DateTime.MinValue);
            // Fast path without the semaphore: while the stored validity is in the future, the
            // stored header is returned with no network call.
            if (DateTime.UtcNow < validity)
            {
                return GetAuthorizationHeader(encryptKey);
            }

            // Callers that find the validity expired queue here. The re-check below lets them
            // reuse a header that the previous holder just renewed instead of signing in again.
            await _renewSemaphoreSlim.WaitAsync();

            try
            {
                // Some threads can get here as well while a thread is hitting Apis.
                validity = Preferences.Get("dtk", DateTime.MinValue);
                if (DateTime.UtcNow < validity)
                {
                    return GetAuthorizationHeader(encryptKey);
                }

                var deviceId = _deviceService.DeviceID;
                var email = Preferences.Get("uek", string.Empty).DecryptSymmetric(encryptKey);
                // Step one: the begin call returns a session key, a Base64 challenge and the
                // password salt. The email and device id are URL-encoded because they go in the
                // query string.
                var authBeginResponse = await _httpApiRequest.GetAsync<AuthBeginResponse>($"/api/auth/begin?u={System.Web.HttpUtility.UrlEncode(email)}&h=USER&d={System.Web.HttpUtility.UrlEncode(deviceId)}").Handle();
                if (authBeginResponse.Success && authBeginResponse.Data.AuthStatus == 0)
                {
                    var authSessionKey = authBeginResponse.Data.AuthSessionKey;
                    // The stored password is not sent as is. It is run through
                    // GetPasswordDerivedBytes with the server's salt, Base64-encoded and escaped
                    // for the URL.
                    var passwordB64 = Uri.EscapeDataString(Convert.ToBase64String(Cryptographer.GetPasswordDerivedBytes(password, Convert.FromBase64String(authBeginResponse.Data.PasswordSalt))));
                    var authResponse = await _httpApiRequest.GetAsync<AuthResponse>($"/api/auth/{authSessionKey}?p={passwordB64}").Handle();
                    if (authResponse.Success && authResponse.Data.AuthStatus == 0)
                    {
                        var loggedUserId = authResponse.Data.LoggedUserKey;

                        var challenge = Convert.FromBase64String(authBeginResponse.Data.Challenge);
                        var privateKeySalt = Convert.FromBase64String(authResponse.Data.PrivateSalt);
                        var privateKey = Convert.FromBase64String(authResponse.Data.PrivateKey);
                        var publicKey = Convert.FromBase64String(authResponse.Data.PublicKey);
                        var passwordSalt = Convert.FromBase64String(authBeginResponse.Data.PasswordSalt);

                        // Decrypts the begin-step challenge using the key material returned by
                        // step two, after loading that material into CertificateServices.
                        var challengeResponse = GetChallengeResponse(challenge, loggedUserId, SecurityHelper.ToSecureString(password), passwordSalt, publicKey, privateKey, privateKeySalt);

                        var authFinishResponse = await _httpApiRequest.GetAsync<AuthFinishResponse>($"/api/auth/finish/{authSessionKey}?c={challengeResponse}").Handle();
                        if (authFinishResponse.Success && authFinishResponse.Data.AuthStatus == 0)
                        {
                            // Persists the fresh session with a validity of 23 hours from now: a
                            // renewal at 10:00 UTC serves stored headers until 09:00 UTC the next
                            // day. This also rewrites every encrypted entry with the current key.
                            await StoreAccessAsync(loggedUserId, authSessionKey, _deviceService.DeviceID, email, password, DateTime.UtcNow.AddHours(23), privateKey, privateKeySalt, passwordSalt, publicKey, authFinishResponse.Data.Token, authFinishResponse.Data.RefreshToken);
                            return GetAuthorizationHeader(encryptKey);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in the exchange is reported to App Center and swallowed, and the
                // caller still gets a header.
                Crashes.TrackError(ex);
            }
            finally
            {
                _renewSemaphoreSlim.Release();
            }

            // Reached when a step fails, a status is not 0, or an exception was caught. The header
            // is built from the previously stored values, which may be out of date.
            return GetAuthorizationHeader(encryptKey);
        }

        /// <summary>
        /// Registers this device and its push channel with the server. It awaits
        /// GetAuthorizationHeaderAsync, so it may run a full sign-in renewal first; forceRegister
        /// is sent as OverrideRegister.
        /// </summary>
        public async Task RegisterDeviceAsync(bool forceRegister = false)
        {
            _logger.LogInformation(nameof(RegisterDeviceAsync));
            var channel = await _deviceService.PushTokenAsync();
            await _httpApiRequest.PostAsync("/api/devices", new RegisterDeviceRequest
            {
                DeviceId2 = _deviceService.DeviceID,
                DeviceId = _deviceService.DeviceID,
                Platform = _deviceService.Platform,
                Alias = _deviceService.FriendlyName,
                ApnsSandbox = _deviceService.ApnsSandbox,
                Channel = channel,
                OsVersion = DeviceInfo.VersionString,
                SwVersion = VersionTracking.CurrentBuild,
                OverrideRegister = forceRegister
            }, await GetAuthorizationHeaderAsync());
        }

        /// <summary>
        /// Returns the decrypted challenge as URL-escaped Base64. AssertLogin gets a copy of the
        /// password, so it leaves the caller's SecureString instance untouched.
        /// </summary>
        private string GetChallengeResponse(byte[] challenge, string userId, SecureString password, byte[] passwordSalt, byte[] publicKey, byte[] privateKey, byte[] privateSalt)
        {
            CertificateServices.Instance.AssertLogin(userId, privateKey, privateSalt, publicKey, password.Copy(), false, passwordSalt);

            // The using block disposes MessageReceived as soon as the challenge bytes are
            // recovered.
            using (var messageReceived = new MessageReceived(Util.CryptoParameters))
            {
                challenge = messageReceived.DecryptAsymmetricSimple(challenge);
            }

            return Uri.EscapeDataString(Convert.ToBase64String(challenge));
        }

        private Dictionary<string, string> GetAuthorizationHeader(byte[] encryptKey)
        {
            // Builds the header pair: Caller is the decrypted "ask" session key and DeviceId is
            // the plain "dik" value.
            return new Dictionary<string, string> { { "Caller", Preferences.Get("ask", string.Empty).DecryptSymmetric(encryptKey) }, { "DeviceId", Preferences.Get("dik", string.Empty) } };
        }

        private Task StoreAsync(string key, string value)
        {
            return SecureStorage.SetAsync(key, value);
        }

        private Task<string> GetStoreAsync(string key)
        {
            return SecureStorage.GetAsync(key);
        }

        /// <summary>
        /// Derives the symmetric key for every encrypted Preferences entry from the "sek" password
        /// plus Util.GetSecureFilesMasterKeyMobile(). After a password change, the key no longer
        /// matches older entries until StoreAccessAsync rewrites them.
        /// </summary>
        private async Task<byte[]> GetEncryptKeyAsync()
        {
            var pass = await GetStoreAsync("sek");
            return Cryptographer.GetPasswordDerivedBytesFast(pass, Util.GetSecureFilesMasterKeyMobile());
        }

        /// <summary>
        /// Returns the stored access token. If IJwtService reports it invalid (expired, or failing
        /// to decode), the token is first renewed through the refresh endpoint.
        /// </summary>
        public async Task<string> GetAccessTokenAsync()
        {
            var encryptKey = await GetEncryptKeyAsync();
            var accessToken = Preferences.Get("tk", string.Empty).DecryptSymmetric(encryptKey);
            if (!_jwtService.IsValid(accessToken))
            {
                accessToken = await RenewAccessTokenAsync(encryptKey, accessToken);
            }

            return accessToken;
        }

        /// <summary>
        /// Sends the current access token with the stored refresh token, then replaces both stored
        /// values with the pair the server returns, encrypted with the same key.
        /// </summary>
        private async Task<string> RenewAccessTokenAsync(byte[] encryptKey, string accessToken)
        {
            var refreshToken = Preferences.Get("rtk", string.Empty).DecryptSymmetric(encryptKey);

            var response = await _httpApiRequest.PostAsync<RefreshTokenResponse>("/api/auth/refresh", new RefreshTokenRequest { AccessToken = accessToken, RefreshToken = refreshToken });

            Preferences.Set("tk", response.AccessToken.EncryptSymmetric(encryptKey));
            Preferences.Set("rtk", response.RefreshToken.EncryptSymmetric(encryptKey));
            return response.AccessToken;
        }

        /// <summary>
        /// Body of the refresh call; its setters are internal, so only code in this assembly can
        /// fill it.
        /// </summary>
        private class RefreshTokenRequest
        {
            public string AccessToken { get; internal set; }

            public string RefreshToken { get; internal set; }
        }

        private class RefreshTokenResponse
        {
            public string AccessToken { get; set; }

            public string RefreshToken { get; set; }
        }

        /// <summary>
        /// Shape serialized to JSON for the "usd" entry; the parameterless constructor lets
        /// JsonConvert rebuild it on restore.
        /// </summary>
        private class SecurityData
        {
            public SecurityData()
            { }

            public SecurityData(byte[] privateKey, byte[] privateKeySalt, byte[] passwordSalt, byte[] publicKey)
            {
                PrivateKey = privateKey;
                PrivateKeySalt = privateKeySalt;
                PasswordSalt = passwordSalt;
                PublicKey = publicKey;
            }

            public byte[] PrivateKey { get; set; }

            public byte[] PrivateKeySalt { get; set; }

            public byte[] PasswordSalt { get; set; }

            public byte[] PublicKey { get; set; }
        }
    }
}
