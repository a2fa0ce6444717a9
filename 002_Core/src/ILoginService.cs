/*
 * Signs in and registers the device, reporting failure as text.
 */
using System.Threading.Tasks;

namespace Core
{
    public interface ILoginService
    {
        Task<(bool success, string error)> LoginAsync(string user, string password, bool removeExistingDevices = false);

        /// <summary>
        /// LoginViewModel calls again with true once the user agrees to remove the other devices.
        /// </summary>
        Task<(bool success, string error)> RegisterDeviceAsync(bool forceRegister = false);

        Task UnregisterDeviceAsync();
    }
}
