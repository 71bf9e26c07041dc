using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Service.Security;
using PhoneStandIn;
using PortalStandIn;
using Xunit;

namespace TalnoRen.Tests
{
    public class PhoneStartTests
    {
        private const string PortalUrl = "http://127.0.0.1:5081";

        /// <summary>Config reads both URLs once, when any test first touches it, so they are set as the tests load.</summary>
        [ModuleInitializer]
        internal static void PointTheAppAtThePortal()
        {
            Environment.SetEnvironmentVariable("TALNOREN_API_URL", PortalUrl + "/api");
            Environment.SetEnvironmentVariable("TALNOREN_ALERT_URL", PortalUrl + "/alert");
        }

        [Fact]
        public async Task The_app_starts_on_the_login_screen_after_its_status_check()
        {
            await using var portal = await PortalServer.Start(PortalUrl);
            portal.Data.Alert.ShowAlert = true;
            portal.Data.Alert.AlertMessage = "Claims are paid late this week";
            // A device where nobody has signed in: no remembered username, no fingerprint sign-in.
            var storage = new SecuredStorage(new CryptoUtilities());
            storage.SetRememberedUsername("");
            storage.SetUseFingerprint(false);
            using var phone = new Phone();

            phone.Start(() => new lormevex.TalnoRen.Mobile.App());
            var screen = phone.Run("wait Claims are paid late this week");

            Assert.Contains("Claims are paid late this week", screen);
            Assert.Contains("Username\n[1] entry: \nPassword\n[2] entry: ", screen);
            Assert.Contains($"button \"{Strings.SIGNIN}\"", screen);
        }
    }
}
