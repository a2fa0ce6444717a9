using System.Threading.Tasks;

namespace Core
{
    /// <summary>
    /// Supplied by the platform's Autofac module; Core has no implementation.
    /// </summary>
    public interface IDeviceService
    {
        string DeviceID { get; }

        string Platform { get; }

        string FriendlyName { get; }

        bool ApnsSandbox { get; }

        /// <summary>
        /// The push channel token of this device.
        /// </summary>
        Task<string> PushTokenAsync();
    }
}
