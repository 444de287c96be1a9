// Stand-in for the Android head's platform services (Xamarin.Forms.Platform.Android's
// AndroidPlatformServices, DeviceInfo, ticker and ResourcesProvider): what Forms.Init installs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Welritec.Stubs.Phone
{
    internal sealed class PhonePlatformServices : IPlatformServices
    {
        static readonly HttpClient Http = new HttpClient();

        public bool IsInvokeRequired => !Phone.Ui.IsCurrentThread;

        /// <summary>
        /// Always Light in this stub; on Android the value follows the system's night-mode setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => Phone.Ui.Post(action);

        public Ticker CreateTicker() => new PhoneTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input)
        {
            using (var sha = SHA256.Create())
                return Convert.ToHexString(sha.ComputeHash(Encoding.UTF8.GetBytes(input)));
        }

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return Convert.ToHexString(md5.ComputeHash(Encoding.UTF8.GetBytes(input)));
        }

        // Android's font sizes in sp.
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Medium: return 14;
                case NamedSize.Large: return 18;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Title: return 24;
                default:
                    if (typeof(Entry).IsAssignableFrom(targetElementType) || typeof(Editor).IsAssignableFrom(targetElementType))
                        return 18;
                    return 14;
            }
        }

        // Android's system colours, by the names Xamarin.Forms gives them.
        public Color GetNamedColor(string name)
        {
            switch (name)
            {
                case NamedPlatformColor.BackgroundDark: return Color.FromHex("#FF000000");
                case NamedPlatformColor.BackgroundLight: return Color.FromHex("#FFFFFFFF");
                case NamedPlatformColor.Black: return Color.FromHex("#FF000000");
                case NamedPlatformColor.DarkerGray: return Color.FromHex("#FFAAAAAA");
                case NamedPlatformColor.HoloBlueBright: return Color.FromHex("#FF00DDFF");
                case NamedPlatformColor.HoloBlueDark: return Color.FromHex("#FF0099CC");
                case NamedPlatformColor.HoloBlueLight: return Color.FromHex("#FF33B5E5");
                case NamedPlatformColor.HoloGreenDark: return Color.FromHex("#FF669900");
                case NamedPlatformColor.HoloGreenLight: return Color.FromHex("#FF99CC00");
                case NamedPlatformColor.HoloOrangeDark: return Color.FromHex("#FFFF8800");
                case NamedPlatformColor.HoloOrangeLight: return Color.FromHex("#FFFFBB33");
                case NamedPlatformColor.HoloPurple: return Color.FromHex("#FFAA66CC");
                case NamedPlatformColor.HoloRedDark: return Color.FromHex("#FFCC0000");
                case NamedPlatformColor.HoloRedLight: return Color.FromHex("#FFFF4444");
                case NamedPlatformColor.Transparent: return Color.Transparent;
                case NamedPlatformColor.White: return Color.FromHex("#FFFFFFFF");
                default: return Color.Default;
            }
        }

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Http.GetStreamAsync(uri, cancellationToken);

        // Only UriImageSource's cache asks for it, and nothing loads images on a text screen.
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("no isolated storage on the stand-in phone");

        /// <summary>
        /// Only prints the URI; on Android this starts an activity to view it, such as a browser
        /// for a web link.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.WriteLine($"[open] {uri}");

        // Running timers, held so that the collector leaves them be.
        static readonly HashSet<Timer> Timers = new HashSet<Timer>();

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => Phone.Ui.Post(() =>
            {
                if (callback())
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                else
                    lock (Timers)
                    {
                        Timers.Remove(timer);
                        timer.Dispose();
                    }
            }, activity: false), null, Timeout.InfiniteTimeSpan, Timeout.InfiniteTimeSpan);
            lock (Timers)
                Timers.Add(timer);
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }

        public void QuitApplication() => Phone.Quit();

        // There is no native view to measure on a text screen.
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(Size.Zero);
    }

    // A 360x640 dp phone at 3x.
    internal sealed class PhoneDeviceInfo : DeviceInfo
    {
        /// <summary>
        /// Fixed values: Android's DeviceInfo reads them from the display and changes them when the
        /// phone turns, which never happens here.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    // Animation frames at 60 per second, on the UI thread.
    internal sealed class PhoneTicker : Ticker
    {
        Timer _timer;

        protected override void EnableTimer()
        {
            // A plain 16 ms timer; Android's ticker is driven by the platform's animator and so
            // keeps to the display's frames.
            _timer = new Timer(_ => Phone.Ui.Post(() => SendSignals(), activity: false), null, 16, 16);
        }

        protected override void DisableTimer()
        {
            _timer?.Dispose();
            _timer = null;
        }
    }

    internal sealed class PhoneSystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var d = new ResourceDictionary();
            d[Device.Styles.TitleStyleKey] = LabelStyle(24);
            d[Device.Styles.SubtitleStyleKey] = LabelStyle(16);
            d[Device.Styles.BodyStyleKey] = LabelStyle(16);
            d[Device.Styles.CaptionStyleKey] = LabelStyle(12);
            d[Device.Styles.ListItemTextStyleKey] = LabelStyle(16);
            d[Device.Styles.ListItemDetailTextStyleKey] = LabelStyle(14);
            return d;
        }

        static Style LabelStyle(double fontSize)
        {
            var s = new Style(typeof(Label));
            // Only a fixed font size is set; Android's provider builds these styles from the
            // current theme's text appearances.
            s.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = fontSize });
            return s;
        }
    }
}
