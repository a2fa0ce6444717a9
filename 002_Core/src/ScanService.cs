/*
 * Sends a scanned code to the external authorization endpoint as a POST body and attaches the
 * authorization header that the authorization service supplies.
 */
using System.Threading.Tasks;

namespace Core
{
    public class ScanService : IScanService
    {
        private readonly IHttpApiRequest _httpApiRequest;
        private readonly IAuthorizationService _authorizationService;

        public ScanService(IHttpApiRequest httpApiRequest, IAuthorizationService authorizationService)
        {
            _httpApiRequest = httpApiRequest;
            _authorizationService = authorizationService;
        }

        public async Task AuthorizeAsync(string code)
        {
            // The header is awaited before PostAsync is called, so if fetching it throws, no
            // request is sent.
            await _httpApiRequest.PostAsync("/api/auth/external/authorize", new ScanRequest { Code = code }, await _authorizationService.GetAuthorizationHeaderAsync());
        }
    }
}
