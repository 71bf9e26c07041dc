using System;
using System.Net;
using System.Net.Sockets;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Akavache;
using lormevex.TalnoRen.Service.Security;
using PhoneStandIn;
using PortalStandIn;

namespace TalnoRen.Tests
{
    /// <summary>
    /// Starts the portal stand-in with fresh data and the app in the phone stand-in on a device where nobody has signed
    /// in, as a user finds it. Config reads the URLs once, so they point at a port of this test process as it loads.
    /// </summary>
    public sealed class AppHarness : IAsyncDisposable
    {
        public static readonly string PortalUrl = "http://127.0.0.1:" + FreePort();

        [ModuleInitializer]
        internal static void PointTheAppAtThePortal()
        {
            Environment.SetEnvironmentVariable("TALNOREN_API_URL", PortalUrl + "/api");
            Environment.SetEnvironmentVariable("TALNOREN_ALERT_URL", PortalUrl + "/alert");
        }

        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public PortalServerHandle Portal { get; private set; }
        public Phone Phone { get; private set; }

        /// <summary>The portal with its seeded data; change <see cref="Portal"/>'s data before <see cref="Start"/>.</summary>
        public static async Task<AppHarness> StartPortal()
        {
            ForgetDevice();
            return new AppHarness { Portal = await PortalServer.Start(PortalUrl) };
        }

        /// <summary>A fresh device and portal; <paramref name="before"/> may change the portal's data before the app starts.</summary>
        public static async Task<AppHarness> Start(Action<PortalServerHandle> before = null, string expected = null)
        {
            var harness = await StartPortal();
            before?.Invoke(harness.Portal);
            harness.StartApp(expected);
            return harness;
        }

        /// <summary>Starts (or starts again, as after closing the app) the app on the phone; waits for <paramref name="expected"/> (the login screen by default).</summary>
        public string StartApp(string expected = null)
        {
            Phone?.Dispose();
            Phone = new Phone();
            Phone.Start(() => new lormevex.TalnoRen.Mobile.App());
            return Phone.Run("wait " + (expected ?? lormevex.TalnoRen.Domain.Strings.SIGNIN));
        }

        /// <summary>A fresh device and portal, signed in with a password; the fingerprint offer that follows is declined.</summary>
        public static async Task<AppHarness> StartSignedIn(string username = "jdoe", string password = "Secret#1", Action<PortalServerHandle> before = null)
        {
            var app = await Start(before);
            app.SignIn(username, password, "No Thanks");
            app.Run("cancel");
            return app;
        }

        /// <summary>Runs the user's commands one after another and gives the last screen.</summary>
        public string Run(params string[] commands)
        {
            var screen = "";
            foreach (var command in commands)
                screen = Phone.Run(command);
            return screen;
        }

        /// <summary>Signs in from the login screen and waits for <paramref name="expected"/>.</summary>
        public string SignIn(string username, string password, string expected) =>
            Run($"type 1 {username}", $"type 2 {password}", "tap " + lormevex.TalnoRen.Domain.Strings.SIGNIN, "wait " + expected);

        static void ForgetDevice()
        {
            var storage = new SecuredStorage(new CryptoUtilities());
            storage.RemoveAccountDetails();
            storage.SetPAuthCookie("");
            storage.SetRememberedUsername("");
            storage.SetUseFingerprint(false);
            storage.SetUserOfferedFingerPrint(false);
            BlobCache.InMemory.InvalidateAll().Wait();
            BlobCache.LocalMachine.InvalidateAll().Wait();
        }

        public async ValueTask DisposeAsync()
        {
            Phone?.Dispose();
            if (Portal != null)
                await Portal.DisposeAsync();
        }
    }
}
