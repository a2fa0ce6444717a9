/*
 * Keeps the signed-in user in preferences as AES-encrypted JSON and clears all local data on
 * request. StoreUser and the UserModel getter round-trip through the same serialize-then-encrypt
 * pair and the same master key.
 */
using FFImageLoading;
using FFImageLoading.Cache;
using Newtonsoft.Json;
using Security.Library;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Core
{
    public class UserSessionService : IUserSessionService
    {
        private const string UserModelKey = "umk";

        private readonly ICertificateService _certificateService;

        public UserSessionService(ICertificateService certificateService)
        {
            _certificateService = certificateService;
        }

        public UserModel UserModel
        {
            get
            {
                // A missing or empty entry yields null rather than a decryption attempt.
                var storedUser = Preferences.Get(UserModelKey, string.Empty);
                return string.IsNullOrEmpty(storedUser) ? null : DecryptSymmetric<UserModel>(storedUser);
            }
        }

        /// <summary>
        /// Preferences.Clear also removes the stored user, so UserModel returns null afterwards.
        /// </summary>
        public Task RemoveLocalDataAsync()
        {
            Preferences.Clear();

            SecureStorage.RemoveAll();

            StoreService.DeleteDataBase();

            AvatarHelper.RemoveAll();

            // Only the image-cache invalidation is awaited by callers; the earlier steps run
            // before it starts.
            return ImageService.Instance.InvalidateCacheAsync(CacheType.All);
        }

        public void StoreUser(UserModel user)
        {
            // Overwrites any previously stored user under the same key.
            Preferences.Set(UserModelKey, EncryptSymmetric(user));
        }

        private string EncryptSymmetric<T>(T value)
        {
            return Cryptographer.EncryptSymmetric(
                SymmetricCryptoServiceProvider.AES,
                JsonConvert.SerializeObject(value),
                Util.GetSecureFilesMasterKeyMobile());
        }

        private T DecryptSymmetric<T>(string value)
        {
            var json = Cryptographer.DecryptSymmetric(
                SymmetricCryptoServiceProvider.AES,
                value,
                Util.GetSecureFilesMasterKeyMobile());

            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
