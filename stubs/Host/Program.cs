// Stands in for the Android head's MainActivity: Forms.Init, then LoadApplication(new App(module)).
// A person (or a test, through stdin) uses the app with a few commands; each screen is printed.
using System;
using System.Threading;
using Core;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using ZXing;
using ZXing.Net.Mobile.Forms;

namespace Host
{
    public static class Program
    {
        public static MainThread UI { get; private set; }

        /// <summary>APP_API_URL points the app at the server stand-in; APP_DATA_DIR (read by the
        /// Xamarin.Essentials stand-in) is the phone's storage.</summary>
        public static void Start()
        {
            AppConfiguration.ApiUrl = Environment.GetEnvironmentVariable("APP_API_URL") ?? "http://127.0.0.1:5080";
            UI = new MainThread(Screens.Refresh);
            UI.Invoke(() =>
            {
                Device.PlatformServices = new PlatformServices(UI);
                Device.Info = new HostDeviceInfo();
                Device.SetIdiom(TargetIdiom.Phone);
                DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
                Screens.Subscribe();
                var app = new App(new PlatformModule());
                Application.Current = app;
                app.SendStart();
                return 0;
            });
        }

        private const string Help = "commands: type <entry|\"placeholder\"> <text> | tap <text|name|switch N> | answer <text> | pick <file> | photo <file> | scan <text> | back | show | quit";

        public static void Main(string[] args) => Run(null);

        /// <summary>The command loop; extra runs a command the loop doesn't know (a test host's) and
        /// says whether it knew it.</summary>
        public static void Run(Func<string, string, bool> extra)
        {
            Console.WriteLine(Help);
            Start();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Trim().Split(new[] { ' ' }, 2);
                var rest = words.Length > 1 ? words[1] : "";
                try
                {
                    switch (words[0])
                    {
                        case "type":
                            // A target with spaces (a placeholder) is written in quotes.
                            var end = rest.StartsWith("\"") ? rest.IndexOf('"', 1) : rest.IndexOf(' ');
                            if (end < 0) end = rest.Length;
                            var target = rest.Substring(0, end).Trim('"');
                            var text = rest.Length > end + 1 ? rest.Substring(end + 1).TrimStart() : "";
                            UI.Invoke(() => { Screens.Type(target, text); return 0; });
                            break;
                        case "tap":
                            UI.Invoke(() => { Screens.Tap(rest); return 0; });
                            break;
                        case "answer":
                            Screens.Answer(rest);
                            break;
                        case "pick":
                            // The file the next file picker returns; none means the person cancels it.
                            Environment.SetEnvironmentVariable("APP_PICK_FILE", rest);
                            break;
                        case "photo":
                            // The photo the next photo picker (Plugin.Media) returns; none = cancelled.
                            Environment.SetEnvironmentVariable("APP_PICK_PHOTO", rest);
                            break;
                        case "scan":
                            // A camera read: the scanner raises it on a thread of its own.
                            var scanner = UI.Invoke(() => Screens.Find<ZXingScannerView>()) ?? throw new InvalidOperationException("no scanner on the screen");
                            scanner.RaiseScanResult(new Result(rest, null, null, BarcodeFormat.QR_CODE));
                            break;
                        case "back":
                            UI.Invoke(() => { Screens.Back(); return 0; });
                            break;
                        case "show":
                            UI.Invoke(() => { Screens.PrintScreen(); return 0; });
                            break;
                        case "quit":
                            return;
                        case "":
                            break;
                        default:
                            if (extra?.Invoke(words[0], rest) != true)
                                Screens.Print(Help);
                            break;
                    }
                }
                catch (Exception e)
                {
                    Screens.Print("! " + e.Message);
                }
            }
        }
    }
}
