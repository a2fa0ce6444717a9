/*
 * Changes the account password. The current password must equal the value kept in SecureStorage
 * under "sek". CertificateServices.SetPassword then produces the hashes and private-key bytes, and
 * the change is posted with the authorization header. Only after the server call succeeds does it
 * overwrite "sek" and re-encrypt the Preferences values keyed from the old password, so a failed
 * request leaves both unchanged. All work runs inside Task.Run, and results come back as a flag
 * and Resource message.
 */
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Security.Library;
using Xamarin.Essentials;

namespace Core
{
    public class PasswordChangeService : IPasswordChangeService
    {
        private readonly IHttpApiRequest _httpApiRequest;
        private readonly IAuthorizationService _authorizationService;

        public PasswordChangeService(IHttpApiRequest httpApiRequest, IAuthorizationService authorizationService)
        {
            _httpApiRequest = httpApiRequest;
            _authorizationService = authorizationService;
        }

        public Task<(bool success, string msg)> ChangePasswordAsync(string currentPassword, string newPassword)
        {
            return Task.Run(async () =>
            {
                var storedPassword = await SecureStorage.GetAsync("sek");

                // SecureStorage.GetAsync returns null for a missing key, so if nothing is stored
                // every entry mismatches. The comparison is ordinal and case-sensitive.
                if (storedPassword != currentPassword)
                {
                    return (false, Resource.CurrentPasswordDoNotMatch);
                }

                var secureCurrentPassword = currentPassword.ToSecureString();
                var secureNewPassword = newPassword.ToSecureString();

                byte[] privateKeyBytes = null;
                byte[] newPasswordHash = null;

                // SetPassword fills privateKeyBytes and newPasswordHash through out. Its return
                // value travels separately, base64 and URL-encoded, in the query string.
                var currentPasswordHash = CertificateServices.Instance.SetPassword(Util.HardwareIdentification, secureCurrentPassword, secureNewPassword, out privateKeyBytes, out newPasswordHash);

                var request = new ChangeUserPasswordRequest
                {
                    Password = newPasswordHash,
                    PrivateKey = privateKeyBytes
                };

                var authorizationHeader = await _authorizationService.GetAuthorizationHeaderAsync();

                var response = await _httpApiRequest.PostAsync
                    ($"/api/user/changecurrentpassword?password={currentPasswordHash.ToBase64String().Encoded()}", request, authorizationHeader).Handle();

                if (!response.Success)
                {
                    return (false, Resource.GenericError);
                }

                // This write happens only after the server accepted the change. Storing it earlier
                // would leave "sek" holding the new password when the request fails, and the next
                // change would then demand that password.
                await SecureStorage.SetAsync("sek", newPassword);

                // The session values stored at login are encrypted with a key derived from "sek",
                // so they move to the new one; otherwise the logout that follows can't read the
                // session to unregister the device.
                var oldKey = Cryptographer.GetPasswordDerivedBytesFast(currentPassword, Util.GetSecureFilesMasterKeyMobile());
                var newKey = Cryptographer.GetPasswordDerivedBytesFast(newPassword, Util.GetSecureFilesMasterKeyMobile());
                // ("usd" is not kept in Preferences on UWP.)
                foreach (var key in new[] { "luk", "ask", "uek", "tk", "rtk", "usd" }.Where(k => Preferences.Get(k, string.Empty) != string.Empty))
                    Preferences.Set(key, Preferences.Get(key, string.Empty).DecryptSymmetric(oldKey).EncryptSymmetric(newKey));

                return (true, null);
            });
        }

        /// <summary>
        /// The request body. Both byte arrays go through ByteArrayConverter, while the
        /// current-password hash travels in the query string.
        /// </summary>
        private class ChangeUserPasswordRequest
        {
            [JsonConverter(typeof(ByteArrayConverter))]
            public byte[] Password { get; set; }

            [JsonConverter(typeof(ByteArrayConverter))]
            public byte[] PrivateKey { get; set; }
        }
    }
}
