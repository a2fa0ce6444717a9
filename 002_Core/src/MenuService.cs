/*
 * Builds the side-menu data from the signed-in user held by the session service, and runs the
 * sign-out steps. Get reads the current user model on every call, so callers must call it again to
 * see changes. ExitAsync unregisters the device and then removes local data, awaiting each step in
 * turn.
 */
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Core
{
    public class MenuService : IMenuService
    {
        readonly IHttpApiRequest _httpApiRequest;
        readonly IUserSessionService _userSessionService;
        readonly IAuthorizationService _authorizationService;
        readonly ILoginService _loginService;
        readonly IDeviceService _deviceService;
        readonly IConvertSizeService _convertSize;
        public MenuService(
            IHttpApiRequest httpApiRequest,
            IUserSessionService userSessionService,
            IDeviceService deviceService,
            IConvertSizeService convertSize,
            IAuthorizationService authorizationService,
            ILoginService loginService)
        {
            _httpApiRequest = httpApiRequest;
            _userSessionService = userSessionService;
            _deviceService = deviceService;
            _convertSize = convertSize;
            _authorizationService = authorizationService;
            _loginService = loginService;
        }
        public MenuWrapper Get()
        {
            // Needs a user in the session, since every field below is read from this model.
            var user = _userSessionService.UserModel;
            var result = new MenuWrapper();
            result.Version = VersionTracking.CurrentVersion + " Quamefen ID";
            result.Email = user.Email;
            result.CertificateSerialNumber = user.CertificateSerialNumber;
            result.Name = user.Name;
            // Puts the localized separator word between the converted used and total quota, e.g.
            // converter outputs "2 MB" and "10 MB" give "2 MB <UsedOf text> 10 MB".
            result.Storage = _convertSize.GetConvertSize(user.UsageQuota) + " " + Resource.UsedOf + " " + _convertSize.GetConvertSize(user.Quota);
            return result;
        }
        public async Task<(bool, string)> ExitAsync()
        {
            // Unregistration finishes before local data is removed, and the result is (true, null)
            // once both awaited calls complete.
            await _loginService.UnregisterDeviceAsync().Handle(null);
            await _userSessionService.RemoveLocalDataAsync().Handle(null);
            return (true, null);
        }
    }
}
