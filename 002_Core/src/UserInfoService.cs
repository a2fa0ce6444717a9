/*
 * Loads the logged-in client's profile and fills in its storage usage. It makes two authorized GET
 * calls in order: first the client record by user key, then the usage summary. When a summary is
 * returned, the quota fields it holds replace those on the client response.
 */
using System.Linq;
using System.Threading.Tasks;

namespace Core
{
    public class UserInfoService : IUserInfoService
    {
        private readonly IHttpApiRequest _httpApiRequest;
        private readonly IAuthorizationService _authorizationService;

        public UserInfoService(
            IHttpApiRequest httpApiRequest,
            IAuthorizationService authorizationService)
        {
            _httpApiRequest = httpApiRequest;
            _authorizationService = authorizationService;
        }

        public async Task<ClientResponse> LoadClientUserAsync()
        {
            var userKey = await _authorizationService.GetLoggedUserKeyAsync();
            var headers = await _authorizationService.GetAuthorizationHeaderAsync();
            var user = await _httpApiRequest.GetAsync<ClientResponse>($"/api/client/{userKey}", headers);

            // An authorization header is fetched again for the second request rather than reusing
            // the first.
            headers = await _authorizationService.GetAuthorizationHeaderAsync();
            var storage = await _httpApiRequest.GetAsync<ClientUsageSummaryResponseModel>($"/api/client/usagesummary", headers);

            // With no summary, the user keeps the Quota and UsageQuota from the client call; e.g.
            // items using 100 and 250 give UsageQuota 350.
            if (storage != null)
            {
                user.UsageQuota = storage.Storage.Itens.Sum(s => s.Used);
                user.Quota = storage.Storage.Total;
            }

            return user;
        }
    }
}
