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

        /// <summary>
        /// Runs on a thread-pool thread. The current password is checked against the copy held in
        /// secure storage before anything is sent.
        /// </summary>
        public Task<(bool success, string msg)> ChangePasswordAsync(string currentPassword, string newPassord)
        {
            return Task.Run(async () =>
            {
                var storedPassword = await SecureStorage.GetAsync("sek");

                // If nothing is stored, GetAsync yields null, which never equals the non-empty
                // password the view model passes in.
                if (storedPassword != currentPassword)
                {
                    return (false, Resource.CurrentPasswordDoNotMatch);
                }

                var oldPasswordBytes = currentPassword.ToSecureString();
                var newPasswordBytes = newPassord.ToSecureString();

                byte[] privateKeyBytes = null;
                byte[] encryptedPasswordBytes = null;

                // SetPassword fills privateKeyBytes and encryptedPasswordBytes through out. Its
                // return value travels separately, base64 and URL-encoded, in the query string.
                var passwordBytes = CertificateServices.Instance.SetPassword(Util.HardwareIdentification, oldPasswordBytes, newPasswordBytes, out privateKeyBytes, out encryptedPasswordBytes);

                var request = new ChangeUserPasswordRequest
                {
                    Password = encryptedPasswordBytes,
                    PrivateKey = privateKeyBytes
                };

                var hashObj = await _authorizationService.GetAuthorizationHeaderAsync();

                var response = await _httpApiRequest.PostAsync
                    ($"/api/user/changecurrentpassword?password={passwordBytes.ToBase64String().Encoded()}", request, hashObj).Handle();

                if (!response.Success)
                {
                    return (false, Resource.GenericError);
                }

                // The stored password is replaced only after the server accepts the change, so a
                // failed request leaves the local copy matching the old password.
                await SecureStorage.SetAsync("sek", newPassord);

                // The session values stored at login are encrypted with a key derived from "sek",
                // so they move to the new one; otherwise the logout that follows can't read the
                // session to unregister the device.
                var oldKey = Cryptographer.GetPasswordDerivedBytesFast(currentPassword, Util.GetSecureFilesMasterKeyMobile());
                var newKey = Cryptographer.GetPasswordDerivedBytesFast(newPassord, Util.GetSecureFilesMasterKeyMobile());
                // ("usd" is not kept in Preferences on UWP.)
                foreach (var key in new[] { "luk", "ask", "uek", "tk", "rtk", "usd" }.Where(k => Preferences.Get(k, string.Empty) != string.Empty))
                    Preferences.Set(key, Preferences.Get(key, string.Empty).DecryptSymmetric(oldKey).EncryptSymmetric(newKey));

                return (true, null);
            });
        }

        private class ChangeUserPasswordRequest
        {
            [JsonConverter(typeof(ByteArrayConverter))]
            public byte[] Password { get; set; }

            [JsonConverter(typeof(ByteArrayConverter))]
            public byte[] PrivateKey { get; set; }
        }
    }
}
