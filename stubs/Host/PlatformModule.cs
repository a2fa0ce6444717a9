// Stands in for the Android head's Autofac module, which App registers last: the device service and
// logging (a console logger writing to stderr, so the screens on stdout stay readable).
using System;
using System.IO;
using System.Threading.Tasks;
using Autofac;
using Core;
using Microsoft.Extensions.Logging;
using Xamarin.Essentials;

namespace Host
{
    public class PlatformModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<DeviceService>().As<IDeviceService>().SingleInstance();
            builder.RegisterInstance(LoggerFactory.Create(b => b.AddConsole(o => o.LogToStandardErrorThreshold = LogLevel.Trace))).As<ILoggerFactory>();
            builder.RegisterGeneric(typeof(Logger<>)).As(typeof(ILogger<>)).SingleInstance();
        }
    }

    public class DeviceService : IDeviceService
    {
        /// <summary>Made once and kept in the app's data folder, as a phone keeps its installation id.</summary>
        public string DeviceID
        {
            get
            {
                var path = Path.Combine(FileSystem.AppDataDirectory, "device.id");
                if (!File.Exists(path))
                    File.WriteAllText(path, Guid.NewGuid().ToString("N"));
                return File.ReadAllText(path);
            }
        }

        public string Platform => "Android";

        public string FriendlyName => Environment.MachineName;

        public bool ApnsSandbox => false;

        // No push service here: the device has no channel token.
        public Task<string> PushTokenAsync() => Task.FromResult<string>(null);
    }
}
