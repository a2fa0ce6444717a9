// Stand-in for the Microsoft.AppCenter and Microsoft.AppCenter.Crashes packages (not served):
// Start does nothing; a tracked error is written to standard error.
using System;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services) { }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception) => Console.Error.WriteLine($"Crashes.TrackError: {exception}");
    }
}
