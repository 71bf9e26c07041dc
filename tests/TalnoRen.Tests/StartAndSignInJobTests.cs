/*
 * Drives the app from launch through the login page: the offline, forced-update and
 * unreachable-portal checks, then each way of signing in and the login page's links. Each test
 * starts a fresh harness, sometimes after editing portal data through Start's callback. It then
 * scripts the screens with Run, where "wait" steps hold until a text appears. Most tests reach
 * home by waiting for a pet's name. StartApp restarts the app on the same device state, which the
 * remember-me and fingerprint tests depend on.
 */
using System.Linq;
using System.Threading.Tasks;
using lormevex.TalnoRen.Domain;
using Xunit;

namespace TalnoRen.Tests
{
    /// <summary>The start-up checks, signing in and the login page's other ways.</summary>
    public class StartAndSignInJobTests
    {
        /// <summary>
        /// After a successful sign-in the app offers fingerprint sign-in. This step dismisses that
        /// offer so the flow goes on to the next page.
        /// </summary>
        const string NoFingerprint = "cancel";

        [Fact]
        public async Task An_app_marked_offline_shows_the_offline_page_with_the_alert_servers_headline()
        {
            await using var app = await AppHarness.Start(portal => portal.Data.Alert.AppOffline = true, "We are making improvements");

            Assert.Contains("== AppOfflinePage ==", app.Run("screen"));
        }

        [Fact]
        public async Task A_forced_update_stops_the_sign_in_with_the_store_alert()
        {
            // A minimum Android version of 999 is above the app's own version, so the version
            // check demands an update.
            await using var app = await AppHarness.Start(portal => portal.Data.Versions.Minimum["Android"] = 999);

            var screen = app.Run("type 1 jdoe", "type 2 Secret#1", "tap Sign In");

            Assert.Contains("There is an update available.", screen);
        }

        [Fact]
        public async Task An_unreachable_portal_shows_the_network_page_until_it_answers_again()
        {
            await using var app = await AppHarness.Start(portal => portal.Data.ApiUnreachable = true, Strings.UnabletoConnect);
            Assert.Contains(Strings.TryAgain, app.Run("screen"));

            // The portal is changed while the app waits on the network page. Try Again must
            // recheck the portal, not reuse the first result.
            app.Portal.Data.ApiUnreachable = false;

            Assert.Contains("(LoginPage)", app.Run("tap " + Strings.TryAgain, "wait Remember me"));
        }

        [Fact]
        public async Task Sign_in_checks_empty_fields_and_remember_me_keeps_the_username()
        {
            await using var app = await AppHarness.Start();
            // Both fields are empty here, but the message checked is the password one.
            Assert.Contains("Please enter your Password", app.Run("tap Sign In"));

            // "toggle 5" switches on Remember me.
            app.Run("type 1 jdoe", "type 2 Secret#1", "toggle 5", "tap Sign In", NoFingerprint, "wait Rex");

            // After a restart the username entry is prefilled, while the password entry is not
            // checked.
            Assert.Contains("[1] entry: jdoe", app.StartApp());
        }

        [Fact]
        public async Task Fingerprint_sign_in_is_used_at_the_next_start_until_settings_turn_it_off()
        {
            await using var app = await AppHarness.Start();
            // "ok" accepts the fingerprint offer that other tests cancel.
            app.Run("type 1 jdoe", "type 2 Secret#1", "tap Sign In", "ok", "wait Rex");
            app.StartApp();

            // After the restart the app goes straight home by fingerprint, so "wait Rex" succeeds
            // with no typing. The settings switch shows the feature as on.
            Assert.Contains("switch: on", app.Run("wait Rex", "tap ACCOUNT", "wait Settings", "tap Settings"));
            app.Run("toggle 1", "back");

            app.StartApp();
            // With the switch turned off, the next start stays on the login page.
            Assert.Contains("(LoginPage)", app.Run("wait Version"));
        }

        [Fact]
        public async Task A_forced_new_password_is_saved_and_leads_home()
        {
            await using var app = await AppHarness.Start();
            // This account must pick a new password before reaching home.
            app.Run("type 1 kreset", "type 2 Temp#1234", "tap Sign In", NoFingerprint, "wait Choose a New Password");

            var screen = app.Run("type 1 Fresh#2025", "type 2 Fresh#2025", "tap Save Changes", "wait Ollie");

            Assert.Contains("Ollie", screen);
            // The new password is checked on the portal's account, not only on the screen.
            Assert.Equal("Fresh#2025", app.Portal.Data.Account("kreset").Password);
        }

        [Theory]
        [InlineData("Forgot Password", "jdoe@example.com")]
        [InlineData("Forgot Username", "nobody@example.com")]
        public async Task Recovering_a_username_or_password_mails_the_address_given(string link, string email)
        {
            await using var app = await AppHarness.Start();

            app.Run("tap " + link, "type 1 " + email, "tap Submit", "wait " + Strings.AllSet);

            Assert.Contains(app.Portal.Data.Outbox, sent => sent.To == email);
        }

        [Fact]
        public async Task Registering_confirms_the_account_and_goes_back_to_login()
        {
            await using var app = await AppHarness.Start();
            app.Run("tap Register for TalnoRen", "type 1 New", "type 2 Holder", "type 3 new.holder@example.com", "type 4 nholder",
                "type 5 Holder#2024", "type 6 Holder#2024", "tap Submit", "wait Confirm Email Address");

            Assert.Contains("(LoginPage)", app.Run("tap Back to Login", "wait Remember me"));
            // The account is created on the portal at submit, before the email is confirmed.
            Assert.NotNull(app.Portal.Data.Account("nholder"));
        }

        [Fact]
        public async Task A_two_policy_account_chooses_a_policy_and_switches_from_my_account()
        {
            await using var app = await AppHarness.Start();
            app.Run("type 1 msmith", "type 2 Smith#2024", "tap Sign In", NoFingerprint, "wait Policy #TR100003", "tap Policy #TR100003", "wait Luna");

            // Switching from TR100003 to TR100002 replaces the pets shown, so Luna must be gone.
            var screen = app.Run("tap ACCOUNT", "wait CHOOSE POLICY", "tap CHOOSE POLICY", "tap Policy #TR100002", "wait Bella");

            Assert.DoesNotContain("Luna", screen);
        }

        [Fact]
        public async Task The_login_footer_opens_the_terms_of_use_in_the_web_page()
        {
            await using var app = await AppHarness.Start();

            var screen = app.Run("tap Terms of Use");

            Assert.Contains("(web page https://www.companysite.example/terms-of-use)", screen);
            // The terms open in the web page, and no loading text remains on the screen.
            Assert.DoesNotContain(Strings.Loading, screen);
        }

        [Theory]
        [InlineData("jdoe", "Secret#1", true, "Rex")]
        [InlineData("jdoe", "wrong", true, "The Username or Password you entered is incorrect")]
        [InlineData("nobody", "Secret#1", true, "The Username or Password you entered is incorrect")]
        [InlineData("jdoe", "Secret#1", false, "You have not activated your account yet")]
        [InlineData("bgray", "Gray#2024", true, "Your account is currently locked out")]
        [InlineData("kreset", "Temp#1234", true, "Choose a New Password")]
        public async Task Each_sign_in_answer_shows_its_page_or_message(string username, string password, bool active, string expected)
        {
            // The callback runs for every row, but IsActive matters only to rows that sign in as
            // jdoe. The inactive row expects the not-activated message even with the right
            // password.
            await using var app = await AppHarness.Start(portal => portal.Data.Account("jdoe").IsActive = active);

            var screen = app.Run($"type 1 {username}", $"type 2 {password}", "tap Sign In", NoFingerprint, "wait " + expected);

            Assert.Contains(expected, screen);
        }
    }
}
