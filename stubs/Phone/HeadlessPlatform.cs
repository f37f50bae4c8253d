// Stands in for the phone's Xamarin.Forms platform (what Forms.Init and the Android renderers give):
// Device.PlatformServices, Device.Info, the system resources, and the one UI thread that runs the app.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    public static class HeadlessPlatform
    {
        static readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        static Thread _uiThread;
        static int _operations;
        static long _lastWork;

        public static void Init()
        {
            if (_uiThread != null)
                return;
            _uiThread = new Thread(Loop) { IsBackground = true, Name = "UI" };
            _uiThread.Start();
            Device.PlatformServices = new PlatformServices();
            Device.Info = new PhoneDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
        }

        public static bool IsUiThread => Thread.CurrentThread == _uiThread;

        public static void Post(Action action)
        {
            Interlocked.Exchange(ref _lastWork, Environment.TickCount64);
            _queue.Add(action);
        }

        /// <summary>Runs the function on the UI thread and returns its result.</summary>
        public static T Invoke<T>(Func<T> function)
        {
            if (IsUiThread)
                return function();
            var done = new TaskCompletionSource<T>();
            Post(() =>
            {
                try { done.SetResult(function()); }
                catch (Exception e) { done.SetException(e); }
            });
            return done.Task.GetAwaiter().GetResult();
        }

        public static void Invoke(Action action) => Invoke(() => { action(); return 0; });

        /// <summary>
        /// Waits until the UI thread has had nothing to do for a moment and no async void handler
        /// (a command, a tap) is still running, or until the time is up.
        /// </summary>
        public static bool WaitIdle(int timeoutMilliseconds = 15000)
        {
            var end = Environment.TickCount64 + timeoutMilliseconds;
            while (Environment.TickCount64 < end)
            {
                if (_queue.Count == 0 && Volatile.Read(ref _operations) == 0
                    && Environment.TickCount64 - Interlocked.Read(ref _lastWork) > 150)
                    return true;
                Thread.Sleep(20);
            }
            return false;
        }

        static void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new UiContext());
            foreach (var action in _queue.GetConsumingEnumerable())
            {
                Run(action);
                Interlocked.Exchange(ref _lastWork, Environment.TickCount64);
                // The frame: once the queue runs dry, the screen catches up with the pages.
                if (_queue.Count == 0)
                    Run(Screen.Sync);
            }
        }

        static void Run(Action action)
        {
            try { action(); }
            catch (Exception e) { Console.Error.WriteLine("[crash] " + e); }
        }

        class UiContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => HeadlessPlatform.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state) => Invoke(() => d(state));
            public override void OperationStarted() => Interlocked.Increment(ref _operations);
            public override void OperationCompleted() => Interlocked.Decrement(ref _operations);
            public override SynchronizationContext CreateCopy() => this;
        }

        class PlatformServices : IPlatformServices
        {
            static readonly HttpClient _http = new HttpClient();

            public bool IsInvokeRequired => !IsUiThread;
            public string RuntimePlatform => Device.Android;
            /// <summary>
            /// Always Light here, whereas on a phone RequestedTheme follows the device's dark-mode
            /// setting.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public void BeginInvokeOnMainThread(Action action) => Post(action);

            public Ticker CreateTicker() => new PhoneTicker();

            // DependencyService looks here for implementations, such as the XAML resource loader.
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies()
                .Union(new[] { typeof(Xamarin.Forms.Xaml.Extensions).Assembly, typeof(Elvirix.App).Assembly }).ToArray();

            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();

            // Android's sizes in scaled pixels.
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: return 14;
                    case NamedSize.Medium: return 17;
                    case NamedSize.Large: return 22;
                    case NamedSize.Body: return 16;
                    case NamedSize.Caption: return 12;
                    case NamedSize.Header: return 96;
                    case NamedSize.Title: return 24;
                    case NamedSize.Subtitle: return 16;
                    default: return 14;
                }
            }

            public Color GetNamedColor(string name) => Color.Default;

            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => _http.GetStreamAsync(uri, cancellationToken);

            public IIsolatedStorageFile GetUserStoreForApplication() => new AppStorage();

            /// <summary>
            /// Only prints the address here, whereas on Android Device.OpenUri starts an activity,
            /// such as a browser, that opens it.
            /// </summary>
            public void OpenUriAction(Uri uri) => Console.WriteLine("[open] " + uri);

            public void StartTimer(TimeSpan interval, Func<bool> callback) =>
                Task.Run(async () =>
                {
                    do await Task.Delay(interval);
                    while (Invoke(callback));
                });

            public void QuitApplication() => Environment.Exit(0);

            /// <summary>
            /// Always a zero size here, so views that Forms measures through their native control
            /// get no size, whereas on Android the renderer measures the native view.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(Size.Zero);
        }

        // The app's private files (the image cache keeps its downloads here).
        class AppStorage : IIsolatedStorageFile
        {
            static readonly string _root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Elvirix", "files");

            static string Full(string path) => Path.Combine(_root, path);

            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));
            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }

        class PhoneTicker : Ticker
        {
            Timer _timer;
            protected override void EnableTimer() => _timer = new Timer(_ => Post(() => SendSignals()), null, 16, 16);
            protected override void DisableTimer() => _timer?.Dispose();
        }

        class PhoneDeviceInfo : DeviceInfo
        {
            /// <summary>
            /// Fixed at 1080 by 1920 pixels, scale 3, here, whereas a real device reports its own
            /// display.
            /// </summary>
            public override Size PixelScreenSize => new Size(1080, 1920);
            public override Size ScaledScreenSize => new Size(360, 640);
            public override double ScalingFactor => 3;
        }

        class SystemResourcesProvider : ISystemResourcesProvider
        {
            /// <summary>
            /// Empty here, so keys such as Device.Styles.TitleStyle resolve to nothing, whereas
            /// Android fills them from the theme's text appearances.
            /// </summary>
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }
    }
}
