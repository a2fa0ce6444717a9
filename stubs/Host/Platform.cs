// Stands in for the Xamarin.Forms Android platform (Forms.Init): Device.PlatformServices with a main
// thread, timers and a ticker, Device.Info and the ISystemResourcesProvider. No native views here.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Host
{
    /// <summary>The UI thread: one thread running posted work in order, with its SynchronizationContext.</summary>
    public class MainThread : SynchronizationContext
    {
        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        public Thread Thread { get; }

        // idle runs after each item and at least every 50 ms, as a renderer's layout pass would.
        public MainThread(Action idle)
        {
            Thread = new Thread(() =>
            {
                SetSynchronizationContext(this);
                while (true)
                {
                    if (_queue.TryTake(out var action, 50))
                        Run(action);
                    Run(idle);
                }
            }) { IsBackground = true, Name = "main" };
            Thread.Start();
        }

        // An exception here would end the app on a phone; here it is printed and the app goes on.
        private static void Run(Action action)
        {
            try { action(); }
            catch (Exception e) { Screens.Print("!! " + e); }
        }

        public override void Post(SendOrPostCallback d, object state) => _queue.Add(() => d(state));

        public override void Send(SendOrPostCallback d, object state) => Invoke(() => { d(state); return 0; });

        public T Invoke<T>(Func<T> func)
        {
            if (Thread.CurrentThread == Thread)
                return func();
            var done = new TaskCompletionSource<T>();
            _queue.Add(() =>
            {
                try { done.SetResult(func()); }
                catch (Exception e) { done.SetException(e); }
            });
            return done.Task.GetAwaiter().GetResult();
        }
    }

    public class PlatformServices : IPlatformServices
    {
        private readonly MainThread _main;

        public PlatformServices(MainThread main) => _main = main;

        public bool IsInvokeRequired => Thread.CurrentThread != _main.Thread;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => _main.Post(_ => action(), null);

        public Ticker CreateTicker() => new TimerTicker(_main);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(input))).Replace("-", "").ToLowerInvariant();
        }

        // Android's default sizes in scaled pixels.
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Caption: return 12;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using (var client = new HttpClient())
            {
                var response = await client.GetAsync(uri, cancellationToken).ConfigureAwait(false);
                return await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
            }
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => new StorageFolder(Xamarin.Essentials.FileSystem.CacheDirectory);

        public void OpenUriAction(Uri uri) => Screens.Print("-> open " + uri);

        // Android runs the callback on the UI thread each interval until it returns false.
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => BeginInvokeOnMainThread(() =>
            {
                if (callback())
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                else
                    timer.Dispose();
            }), null, interval, Timeout.InfiniteTimeSpan);
        }

        public void QuitApplication() => Screens.Print("-> quit");

        // No native views measure here; every view asks for a small size.
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
            => new SizeRequest(new Size(40, 20));
    }

    /// <summary>Drives animations from a real timer, about 60 frames a second, while any runs.</summary>
    public class TimerTicker : Ticker
    {
        private readonly MainThread _main;
        private Timer _timer;
        private int _pending;

        public TimerTicker(MainThread main) => _main = main;

        protected override void EnableTimer()
        {
            _timer = new Timer(_ =>
            {
                // A frame is skipped while the last one still waits for the main thread.
                if (Interlocked.Exchange(ref _pending, 1) == 0)
                    _main.Post(__ => { _pending = 0; SendSignals(); }, null);
            }, null, 16, 16);
        }

        protected override void DisableTimer()
        {
            _timer?.Dispose();
            _timer = null;
        }
    }

    /// <summary>The app's own storage, where Xamarin.Forms caches downloaded images.</summary>
    public class StorageFolder : IIsolatedStorageFile
    {
        private readonly string _root;

        public StorageFolder(string root) => _root = root;

        private string Full(string path) => Path.Combine(_root, path);

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
    }

    public class HostDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(411, 731);
        public override double ScalingFactor => 2.625;
    }

    public class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
