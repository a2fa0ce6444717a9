/*
 * Handles the signed-in user's account: it builds a display wrapper from the session's cached
 * user, optionally refreshing that user from the server first, and posts name/email changes,
 * avatar uploads and avatar deletions. Each update method checks for internet access before doing
 * anything and returns a (Success, Message) pair, with Message null on success. Each request
 * fetches a fresh authorization header just before posting. Only the name/email overload inspects
 * the server's response; the other update methods report success once the post completes.
 */
using Plugin.Media.Abstractions;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Xamarin.Essentials;
using NetworkAccess = Xamarin.Essentials.NetworkAccess;

namespace Core
{
    public class MyAccountService : IMyAccountService
    {
        readonly IConvertSizeService _convertSize;
        readonly IUserSessionService _userSessionService;
        readonly IHttpApiRequest _httpApiRequest;
        readonly IUserInfoService _userInfoService;
        readonly IAuthorizationService _authorizationService;

        public MyAccountService(
            IUserSessionService userSessionService, 
            IConvertSizeService convertSize,
            IHttpApiRequest httpApiRequest,
            IUserInfoService userInfoService,
            IAuthorizationService authorizationService)
        {
            _convertSize = convertSize;
            _httpApiRequest = httpApiRequest;
            _userInfoService = userInfoService;
            _userSessionService = userSessionService;
            _authorizationService = authorizationService;
        }

        /// <summary>
        /// With forceSync, the server copy replaces the session user only when loading succeeds;
        /// otherwise, or without forceSync, the cached session user is used as is.
        /// </summary>
        public async Task<MyAccountWrapper> GetUserAsync(bool forceSync)
        {
            if (forceSync)
            {
                var result = await _userInfoService.LoadClientUserAsync().Handle();

                if (result.Success)
                {
                    _userSessionService.StoreUser(UserModel.Create(result.Data));  
                }
            }

            var item = _userSessionService.UserModel;

            // Storage reads as the converted usage, the localized UsedOf text and the converted
            // quota, joined by spaces; Avatar is a URL derived from the certificate serial number.
            return new MyAccountWrapper
            {
                Email = item.Email,
                Avatar = AvatarHelper.GetApiUrl(item.CertificateSerialNumber),
                Name = item.Name,
                Company = item.Company,
                Storage = _convertSize.GetConvertSize(item.UsageQuota) + " " + Resource.UsedOf + " " + _convertSize.GetConvertSize(item.Quota)
            };
        }

        public async Task<(bool Success, string Message)> UpdateAccountAsync(MyAccountWrapper item)
        {
            // The offline check comes before the header fetch, so no authorization work happens
            // without internet.
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                return (false, Resource.NoInternt);
            }

            // Only email and name travel to the server; the wrapper's Company, Storage and Avatar
            // are ignored here.
            var request = new MyAccountRequest { Email = item.Email, Name = item.Name };

            await _httpApiRequest.PostAsync("/api/client/update", request, await _authorizationService.GetAuthorizationHeaderAsync());

            return (true, null);
        }

        public async Task<(bool Success, string Message)> UpdateAccountAsync(string name, string email)
        {
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                return (false, Resource.NoInternt);
            }

            var request = new MyAccountRequest { Email = email, Name = name };

            // Handle() yields the Success, StatusCode and Message checked below.
            var result = await _httpApiRequest.PostAsync("/api/client/update", request, await _authorizationService.GetAuthorizationHeaderAsync()).Handle();

            if (!result.Success)
            {
                // Only a 400 whose message contains this exact phrase is mapped to the localized
                // text. Contains is ordinal and case-sensitive, so any other wording passes the
                // raw server message through.
                if(result.StatusCode == HttpStatusCode.BadRequest && result.Message.Contains("the email is already in use"))
                {
                    return (false, Resource.EmailAlreadyUse);
                }

                return (false, result.Message);
            }

            return (true, null);
        }

        public async Task<(bool Success, string Message)> UpdateAccountAsync(MediaFile avatar)
        {
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                return (false, Resource.NoInternt);
            }

            // The picked file is opened read-only and streamed as the body. The using block keeps
            // it open until the upload finishes, then closes it.
            using (var stream = new FileStream(avatar.Path, FileMode.Open, FileAccess.Read))
            {
                await _httpApiRequest.PostAsync("/api/client/photo/upload", stream, await _authorizationService.GetAuthorizationHeaderAsync());
            }

            return (true, null);
        }

        public async Task<(bool Success, string Message)> DeleteAvatarAsync()
        {
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                return (false, Resource.NoInternt);
            }

            // A null body is sent because this call carries only the authorization header.
            await _httpApiRequest.PostAsync("/api/client/photo/delete", null, await _authorizationService.GetAuthorizationHeaderAsync());

            return (true, null);
        }
    }
}
