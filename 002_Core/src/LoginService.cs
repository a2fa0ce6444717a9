/*
 * Signs a user in through three auth requests, then stores the resulting access and the loaded
 * user, and keeps the server's record for this device up to date. LoginAsync chains
 * AuthBeginAsync, AuthAsync, a local challenge decryption in GetChallenge and FinishLoginAsync,
 * each returning a (data, success, error) tuple. AuthStatusError turns server status codes and
 * messages into Resource strings. The device methods send PATCH or DELETE requests for the current
 * DeviceID with the authorization header.
 */
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Security.Library;
using System;
using System.Security;
using System.Threading.Tasks;
using System.Web;
using Xamarin.Essentials;

namespace Core
{
    public class LoginService : ILoginService
    {
        private readonly IHttpApiRequest _httpApiRequest;
        private readonly IValidationService _validationService;
        private readonly IUserSessionService _userSessionService;
        private readonly IUserInfoService _userInfoService;
        private readonly IDeviceService _deviceService;
        private readonly IAuthorizationService _authorizationService;
        private readonly ILogger<LoginService> _logger;

        public LoginService(
            IHttpApiRequest httpApiRequest,
            IValidationService validationService,
            IUserSessionService userSessionService,
            IDeviceService deviceService,
            IUserInfoService userInfoService,
            IAuthorizationService authorizationService,
            ILogger<LoginService> logger)
        {
            _httpApiRequest = httpApiRequest;
            _validationService = validationService;
            _userSessionService = userSessionService;
            _deviceService = deviceService;
            _userInfoService = userInfoService;
            _authorizationService = authorizationService;
            _logger = logger;
        }

        /// <summary>
        /// Returns (true, null) on success, or (false, message) from the first step that fails.
        /// Connectivity is checked again before each server call, so losing the network part-way
        /// through stops at the next step with Resource.NoInternt.
        /// </summary>
        public async Task<(bool success, string error)> LoginAsync(string user, string password, bool removeExistingDevices = false)
        {
            if (!IsValid(user, password, out var innerError))
                return (false, innerError);

            var securePassword = SecurityHelper.ToSecureString(password);
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                return (false, Resource.NoInternt);

            var firstStep = await AuthBeginAsync(user);
            if (!firstStep.success)
                return (false, firstStep.error);

            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                return (false, Resource.NoInternt);

            // Needs the salt and session key from the begin step, so it runs only after that step
            // has succeeded.
            var secondStep = await AuthAsync(securePassword, firstStep.data.PasswordSalt, firstStep.data.AuthSessionKey);
            if (!secondStep.success)
                return (false, secondStep.error);

            var loggedUserKey = secondStep.data.LoggedUserKey;
            // The challenge, the salts and the keys arrive as base64; a malformed value makes
            // Convert.FromBase64String throw FormatException, and nothing here catches it.
            var challenge = Convert.FromBase64String(firstStep.data.Challenge);
            var privateKeySalt = Convert.FromBase64String(secondStep.data.PrivateSalt);
            var privateKey = Convert.FromBase64String(secondStep.data.PrivateKey);
            var publicKey = Convert.FromBase64String(secondStep.data.PublicKey);
            var passwordSalt = Convert.FromBase64String(firstStep.data.PasswordSalt);
            var response = GetChallenge(challenge, loggedUserKey, SecurityHelper.ToSecureString(password), passwordSalt, publicKey, privateKey, privateKeySalt);

            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                return (false, Resource.NoInternt);

            // Reuses the session key from the begin step and sends the decrypted, URL-escaped
            // challenge.
            var finishLogin = await FinishLoginAsync(firstStep.data, response, removeExistingDevices);
            if (!finishLogin.success)
                return (false, finishLogin.error);

            // The stored access expires 23 hours from now in UTC. The finish step supplies the
            // session key and tokens, and the earlier steps supply the keys and salts.
            await _authorizationService.StoreAccessAsync(
                secondStep.data.LoggedUserKey,
                finishLogin.data.AuthSessionKey,
                _deviceService.DeviceID,
                user,
                password,
                DateTime.UtcNow.AddHours(23),
                privateKey,
                privateKeySalt,
                passwordSalt,
                publicKey,
                finishLogin.data.Token,
                finishLogin.data.RefreshToken);

            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                return (false, Resource.NoInternt);

            // Any failure here is reported as Resource.ErrorClientUser, whatever message the
            // server returned.
            var client = await _userInfoService.LoadClientUserAsync().Handle();
            if (!client.Success)
                return (false, Resource.ErrorClientUser);

            _userSessionService.StoreUser(UserModel.Create(client.Data));

            return (true, null);
        }

        public Task ResendEmailConfirmationAsync(string user)
        {
            return _httpApiRequest.GetAsync<AuthBeginResponse>($"/api/client/resendconfirmationcodebyemail?e={HttpUtility.UrlEncode(user)}");
        }

        /// <summary>
        /// The user and the device ID are URL-encoded into u and d, and h is always USER. Success
        /// is judged by AuthStatusError returning null or empty, not by comparing AuthStatus with
        /// 0.
        /// </summary>
        private async Task<(AuthBeginResponse data, bool success, string error)> AuthBeginAsync(string user)
        {
            var deviceToken = _deviceService.DeviceID;
            var result = await _httpApiRequest.GetAsync<AuthBeginResponse>($"/api/auth/begin?u={HttpUtility.UrlEncode(user)}&h=USER&d={HttpUtility.UrlEncode(deviceToken)}");

            var error = AuthStatusError(result.AuthStatus, result.Message);
            if (string.IsNullOrEmpty(error))
                return (result, true, null);

            return (null, false, error);
        }

        private async Task<(AuthResponse data, bool success, string error)> AuthAsync(SecureString password, string passwordSalt, string authSessionKey)
        {
            // The password is derived with the begin step's salt, then base64-encoded and
            // URL-escaped, because base64 can contain +, / and =, which carry other meanings in a
            // query string.
            string passwordEncoded = Uri.EscapeDataString(Convert.ToBase64String(Cryptographer.GetPasswordDerivedBytes(password, Convert.FromBase64String(passwordSalt))));
            var result = await _httpApiRequest.GetAsync<AuthResponse>($"/api/auth/{authSessionKey}?p={passwordEncoded}");
            // Unlike AuthBeginAsync, success here requires AuthStatus to be exactly 0.
            if (result.AuthStatus != 0)
            {
                var error = AuthStatusError(result.AuthStatus, result.Message);
                return (null, false, error);
            }
            return (result, true, null);
        }

        private async Task<(AuthFinishResponse data, bool success, string error)> FinishLoginAsync(AuthBeginResponse beginauth, string challenge, bool removeExistingDevices)
        {
            // GetChallenge has already URL-escaped the challenge, and the bool interpolates as
            // True or False.
            var authFinish = await _httpApiRequest.GetAsync<AuthFinishResponse>($"/api/auth/finish/{beginauth.AuthSessionKey}?c={challenge}&o={removeExistingDevices}");

            if (authFinish.AuthStatus != 0)
            {
                var error = AuthStatusError(authFinish.AuthStatus, authFinish.Message);
                return (null, false, error);
            }

            return (authFinish, true, null);
        }

        /// <summary>
        /// Maps the UserAlreadyHasDeviceRegistered error key to a localized message; any other
        /// failure falls back to the first error in the result.
        /// </summary>
        public async Task<(bool success, string error)> RegisterDeviceAsync(bool forceRegister = false)
        {
            _logger.LogInformation(nameof(RegisterDeviceAsync));
            var result = await _authorizationService.RegisterDeviceAsync(forceRegister).Handle();

            if (result.Success)
                return (true, null);

            if (result.ContainsError("UserAlreadyHasDeviceRegistered"))
                return (false, Resource.UserAlreadyHasRegisteredDevice);

            return (false, result.FirstError());
        }

        public async Task TryUpdateDeviceAsync()
        {
            string pushToken = await _deviceService.PushTokenAsync();

            var editDevice = new EditDeviceRequest()
            {
                Channel = pushToken,
                OsVersion = DeviceInfo.VersionString,
                SwVersion = VersionTracking.CurrentBuild
            };

            var tempPushKitToken = Preferences.Get("tpkt", string.Empty);
            var pushKitToken = Preferences.Get("pkt", string.Empty);

            // Example: with tpkt stored as A and pkt as B, A is sent; once the PATCH succeeds pkt
            // becomes A, so the next call sends no push kit token.
            if (tempPushKitToken != pushKitToken) // notificação recebida e tpkt salvo é diferente da salvada atual, atualizar push kit
            {
                editDevice.PushKitToken = tempPushKitToken;
            }

            var result = await _httpApiRequest.PatchAsync($"/api/devices/{_deviceService.DeviceID}", editDevice, await _authorizationService.GetAuthorizationHeaderAsync()).Handle();

            // "pkt" is saved only once the PATCH succeeded, so a failed request sends the token
            // again next time.
            if (result.Success && tempPushKitToken != pushKitToken)
            {
                Preferences.Set("pkt", tempPushKitToken);
            }
        }

        /// <summary>
        /// Only Channel is set. A failed result is written to the log and the method still
        /// completes normally.
        /// </summary>
        public async Task UpdateDeviceChannelAsync(string channel)
        {
            var editDevice = new EditDeviceRequest()
            {
                Channel = channel
            };

            var result = await _httpApiRequest.PatchAsync($"/api/devices/{_deviceService.DeviceID}", editDevice, await _authorizationService.GetAuthorizationHeaderAsync()).Handle();

            if (!result.Success)
                _logger.LogError("Error on update device channel: " + result.Message);
        }

        public async Task UnregisterDeviceAsync()
        {
            await _httpApiRequest.DeleteAsync($"/api/devices/{_deviceService.DeviceID}", await _authorizationService.GetAuthorizationHeaderAsync());
        }

        /// <summary>
        /// Each error is assigned before its own check, so the out value names the check that
        /// failed. An empty password yields EmailPasswordEmpty before the email format is checked.
        /// On success the value is left as EmailInvalid, which LoginAsync ignores.
        /// </summary>
        private bool IsValid(string user, string password, out string error)
        {
            error = Resource.EmailPasswordEmpty;

            if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(password))
                return false;

            error = Resource.EmailInvalid;

            if (!_validationService.EmailValid(user))
                return false;

            return true;
        }

        /// <summary>
        /// Status codes take priority: -7, -10, -9 and 1 map to fixed resources, and 0 means no
        /// error. Any other status falls through to the message. For example, status 3 with
        /// Error_AuthSessionUserLocked yields UserPasswordInvalid, while an unmapped message is
        /// returned verbatim.
        /// </summary>
        private string AuthStatusError(int status, string serverMessage)
        {
            switch (status)
            {
                case -7:
                    return Resource.UserBlocked;
                case -10:
                    return Resource.NeedsEmailConfirmation;
                case -9:
                case 1:
                    return Resource.LicenceExpired;
                case 0:
                    return null;
            }

            switch (serverMessage)
            {
                case "Error_InternetCommunication":
                    return Resource.NoInternt;
                case "Error_AuthSessionUserNotFound":
                case "Error_AuthSessionUserLocked":
                case "Error_AuthSessionInvalidPassword":
                    return Resource.UserPasswordInvalid;
                default:
                    return serverMessage;
            }
        }

        /// <summary>
        /// AssertLogin receives password.Copy() rather than the instance passed in. The decrypted
        /// bytes replace the encrypted challenge and are returned base64-encoded and URL-escaped
        /// for the finish request.
        /// </summary>
        private string GetChallenge(byte[] challenge, string userId, SecureString password, byte[] passwordSalt, byte[] publicKey, byte[] privateKey, byte[] privateSalt)
        {
            CertificateServices.Instance.AssertLogin(userId, privateKey, privateSalt, publicKey, password.Copy(), false, passwordSalt);

            using (var messageReceived = new MessageReceived(Util.CryptoParameters))
            {
                challenge = messageReceived.DecryptAsymmetricSimple(challenge);
            }

            return Uri.EscapeDataString(Convert.ToBase64String(challenge));
        }

        /// <summary>
        /// Body for the device PATCH requests. Its setters are internal, so only this assembly
        /// fills it, and any property left unset stays null.
        /// </summary>
        public class EditDeviceRequest
        {
            public string Channel { get; internal set; }
            public string PushKitToken { get; internal set; }
            public string OsVersion { get; internal set; }
            public string SwVersion { get; internal set; }
        }
    }
}
