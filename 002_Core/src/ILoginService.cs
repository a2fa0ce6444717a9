using System.Threading.Tasks;

namespace Core
{
    public interface ILoginService
    {
        Task<(bool success, string error)> LoginAsync(string user, string password, bool removeExistingDevices = false);

        Task ResendEmailConfirmationAsync(string user);

        Task<(bool success, string error)> RegisterDeviceAsync(bool forceRegister = false);

        Task TryUpdateDeviceAsync();

        Task UpdateDeviceChannelAsync(string channel);

        Task UnregisterDeviceAsync();
    }
}
