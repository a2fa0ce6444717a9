using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Core
{
    public interface IAuthorizationService
    {
        /// <summary>
        /// Keeps the session and the user's keys on the device, encrypted under the password.
        /// </summary>
        Task StoreAccessAsync(string loggedUserKey, string authSessionKey, string deviceId, string email, string password, DateTime valid, byte[] privateKey, byte[] privateKeySalt, byte[] passwordSalt, byte[] publicKey, string token, string refreshToken);

        /// <summary>
        /// Logs the stored user's certificate in again; does nothing when no session is stored.
        /// </summary>
        Task RestoreUserCertificateAsync();

        Task<string> GetLoggedUserKeyAsync();

        /// <summary>
        /// The Caller and DeviceId headers; an expired session is renewed first.
        /// </summary>
        Task<Dictionary<string, string>> GetAuthorizationHeaderAsync();

        Task RegisterDeviceAsync(bool forceRegister = false);
    }
}
