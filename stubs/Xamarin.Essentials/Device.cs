// Stand-in for Xamarin.Essentials Connectivity, DeviceInfo, VersionTracking, MainThread and
// Permissions: this machine acts as an Android phone that is online and grants every permission.
using System;
using System.Reflection;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum NetworkAccess { Internet }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess => NetworkAccess.Internet;
    }

    public sealed class DevicePlatform
    {
        private DevicePlatform() { }

        public static DevicePlatform Android { get; } = new DevicePlatform();
        public static DevicePlatform iOS { get; } = new DevicePlatform();
        public static DevicePlatform UWP { get; } = new DevicePlatform();
    }

    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Android;

        // The version of the system this runs on, as a phone reports its OS version.
        public static string VersionString => Environment.OSVersion.Version.ToString();
    }

    /// <summary>
    /// The app's version is that of the program started (the host), as a phone reports its
    /// package's version name and build number.
    /// </summary>
    public static class VersionTracking
    {
        private static Version AppVersion => (Assembly.GetEntryAssembly() ?? typeof(VersionTracking).Assembly).GetName().Version;

        public static string CurrentVersion => AppVersion.ToString(3);

        public static string CurrentBuild => AppVersion.Revision.ToString();
    }

    public static class MainThread
    {
        // No UI thread of a platform here; the work runs on the caller's thread.
        public static Task InvokeOnMainThreadAsync(Func<Task> funcTask) => funcTask();
    }

    public enum PermissionStatus { Granted }

    public static class Permissions
    {
        public abstract class BasePermission { }

        public sealed class Camera : BasePermission { }

        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new() =>
            Task.FromResult(PermissionStatus.Granted);
    }
}
