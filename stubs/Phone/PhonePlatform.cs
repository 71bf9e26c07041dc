// Part of the phone stand-in: Xamarin.Forms' platform services, which a phone's Forms.Init would set. The main thread is
// the phone's main loop; the phone is an Android one with a 360 x 640 screen; opened links and dialled numbers are
// printed.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneStandIn
{
    sealed class PhonePlatform : IPlatformServices
    {
        readonly Phone phone;

        public PhonePlatform(Phone phone) => this.phone = phone;

        public bool IsInvokeRequired => !phone.Loop.IsLoopThread;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => phone.Loop.Post(action);

        public Ticker CreateTicker() => new LoopTicker(phone.Loop);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using var md5 = MD5.Create();
            return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        }

        // Android's sizes, in device-independent units.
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

        // Only image renderers load from the web or keep an image cache, and this phone draws no images.
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) =>
            throw new NotSupportedException("the phone stand-in loads no images");

        public IIsolatedStorageFile GetUserStoreForApplication() =>
            throw new NotSupportedException("the phone stand-in keeps no image cache");

        public void OpenUriAction(Uri uri) =>
            phone.Print(uri.Scheme == "tel" ? $"-- dial {uri.OriginalString.Substring(4)}" : $"-- open {uri.OriginalString}");

        public void StartTimer(TimeSpan interval, Func<bool> callback) => phone.Loop.StartTimer(interval, callback);

        public void QuitApplication() => phone.Quit();

        // A leaf view's own size: a line of text at about 8 units a character, wrapped to the width it is given.
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            var text = (view as Label)?.Text ?? (view as Button)?.Text ?? (view as Entry)?.Text ?? "";
            var width = Math.Max(text.Length * 8, 40);
            var lines = double.IsInfinity(widthConstraint) || widthConstraint <= 0 ? 1 : Math.Ceiling(width / widthConstraint);
            return new SizeRequest(new Size(Math.Min(width, double.IsInfinity(widthConstraint) ? width : widthConstraint), 20 * lines));
        }
    }
}
