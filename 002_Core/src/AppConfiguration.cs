/*
 * Holds app-wide static settings; Initialize starts the shared store only when a value saved under
 * "pk" exists in secure storage.
 */
using System.Threading.Tasks;
using Xamarin.Essentials;


namespace Core
{
    public static class AppConfiguration
    {
        public static string Whitelabel = "quamefen";
        

        public static string ApiUrl { get; set; } = "https://api.quamefen.example";
        public static string AppCenterKey => "android=YOUR_ANDROID_APPCENTER_KEY;ios=iOSAppCenterKey";

        public static async Task Initialize()
        {
            var pin = await SecureStorage.GetAsync("pk");

            // A null or empty value leaves the store unstarted.
            if (!string.IsNullOrEmpty(pin))
                StoreService.Start(pin);
        }
    }
}
