// Stand-in for the Microsoft.AppCenter and Microsoft.AppCenter.Crashes packages (not served):
// Start only records that it ran; a tracked error is written to standard error.
using System;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static bool Configured { get; private set; }

        public static void Start(string appSecret, params Type[] services) => Configured = true;
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception) => Console.Error.WriteLine($"Crashes.TrackError: {exception}");
    }
}
