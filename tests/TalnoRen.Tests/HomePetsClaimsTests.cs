/*
 * End-to-end tests of home, my pets, claim status, contact us, sign out and the inactivity
 * timeout, plus one model rule. SignedIn waits until Mittens shows, so each test begins on a
 * loaded home page. The timeout tests go through WithSessionOf, which shortens the process-wide
 * SessionService's duration and restores it afterwards. These tests wait in real time and take
 * tens of seconds each.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.Services;
using Xunit;

namespace TalnoRen.Tests
{
    /// <summary>Home, my pets and a pet's details, claim status, contact us, sign out.</summary>
    public class HomePetsClaimsTests
    {
        /// <summary>
        /// before may change the portal's data, for example to cancel a policy or change a pet,
        /// before the app starts.
        /// </summary>
        static async Task<AppHarness> SignedIn(Action<PortalStandIn.PortalServerHandle> before = null)
        {
            var app = await AppHarness.StartSignedIn(before: before);
            app.Run("wait Mittens");
            return app;
        }

        [Fact]
        public async Task Home_shows_the_pets_and_cards_and_a_pet_opens_its_details()
        {
            await using var app = await SignedIn();

            // screen gives the current screen text without acting on it.
            var home = app.Run("screen");
            Assert.Contains("CONTACT", home);
            Assert.DoesNotContain(Strings.PolicyCanceled, home);
            var screen = app.Run("tap Rex", "wait Pre-existing Conditions");

            Assert.Contains(Strings.IllnessCoverageBegins + ": ", screen);
            Assert.Contains("Allergic dermatitis", screen);
            Assert.Contains("C100103 | Lakewood Vet Clinic", screen);
        }

        [Fact]
        public async Task Home_shows_the_banner_of_a_cancelled_policy()
        {
            // TR100001 is cancelled before the app starts, so the first home page already carries
            // the cancelled banner.
            await using var app = await SignedIn(portal => portal.Data.Policies.Single(p => p.Number == "TR100001").Canceled = true);

            Assert.Contains(Strings.PolicyCanceled, app.Run("screen"));
        }

        [Fact]
        public async Task My_pets_lists_the_pets_the_archived_ones_and_the_details_links()
        {
            await using var app = await SignedIn();

            // Each later step starts with back to the pets list before opening another link.
            Assert.Contains("Buddy", app.Run("tap MY PETS", "wait Previously Insured Pets", "tap 3", "wait Buddy"));
            Assert.Contains("waiting-period", app.Run("back", "tap 1", "wait Learn More", "tap Learn More", "wait web page"));
            Assert.Contains("Completed Claims", app.Run("back", "tap View All Claims", "wait Completed Claims"));
            Assert.Contains("Start A Claim", app.Run("back", "tap Start A New Claim", "wait Start A Claim"));
            Assert.Contains("Rex’s", app.Run("back", "tap Change Coverage", "wait Monthly Total"));
        }

        [Fact]
        public async Task Claim_status_shows_the_claims_by_pet_the_archived_pets_and_one_claim()
        {
            await using var app = await SignedIn();

            Assert.Contains("Claims for Mittens", app.Run("tap CLAIM STATUS", "wait Previously Insured Pets"));
            Assert.Contains("C100107", app.Run("tap 7", "wait Claims for Buddy"));
            var screen = app.Run("back", "tap View All Claims for Rex", "wait Completed Claims", "tap C100103", "wait Claim Diagnosis");

            Assert.Contains("Limping", screen);
        }

        [Fact]
        public async Task Contact_us_calls_and_emails_through_the_phone()
        {
            await using var app = await SignedIn();

            app.Run("tap CONTACT", "wait Phone Support");

            Assert.Contains("-- dial (800) 555-0199", app.Run("tap 1"));
            Assert.Contains("-- email to ", app.Run("tap 2"));
        }

        [Fact]
        public async Task Sign_out_from_my_account_goes_back_to_login()
        {
            await using var app = await SignedIn();

            var screen = app.Run("tap ADDRESS & ACCOUNT", "wait Sign Out", "tap Sign Out", "wait Forgot Username");

            Assert.Contains("(LoginPage)", screen);
            // Signing out must end the process-wide session as well as showing the login page.
            Assert.False(SessionService.Instance.IsSessionActive);
        }

        // The session service is one for the process: earlier sign-ins' timers end before the duration is shortened.
        static async Task WithSessionOf(int seconds, Func<AppHarness, Task> job)
        {
            SessionService.Instance.EndTrackSession();
            await Task.Delay(1500);
            SessionService.Instance.SessionDuration = TimeSpan.FromSeconds(seconds);
            try
            {
                await using var app = await SignedIn();
                await job(app);
            }
            finally
            {
                // Runs even when the job fails: the default duration from Constants is restored,
                // and the session is ended again so that the next test starts without this one's
                // timer.
                SessionService.Instance.SessionDuration = TimeSpan.FromMinutes(Constants.SessionDurationMinutes);
                SessionService.Instance.EndTrackSession();
                await Task.Delay(1500);
            }
        }

        [Theory]
        [InlineData("ok", "== HomePage")]
        [InlineData("cancel", "(LoginPage)")]
        public Task The_inactivity_prompt_keeps_working_or_signs_out(string answer, string page) => WithSessionOf(15, async app =>
        {
            // With a 15-second session the prompt appears once that time passes; ok must keep the
            // session active and cancel must end it.
            app.Run("wait " + Strings.InactivityLogoutMessage, answer);
            Assert.Equal(answer == "ok", SessionService.Instance.IsSessionActive);
            // The prompt's own ten seconds pass: keep working has extended the session, sign out stays signed out.
            await Task.Delay(11000);

            // ok leaves the user on home, and cancel leaves the login page.
            Assert.Contains(page, app.Run("screen"));
        });

        [Fact]
        public Task A_user_who_keeps_touching_the_screen_is_not_signed_out() => WithSessionOf(15, async app =>
        {
            // Five rounds 5 seconds apart take about 25 seconds, past the 15-second session, so
            // the user stays signed in only if each round's taps extend the session.
            for (var i = 0; i < 5; i++)
            {
                await Task.Delay(5000);
                app.Run("tap Rex", "wait Pre-existing Conditions", "back", "wait Mittens");
            }

            var screen = app.Run("screen");
            Assert.DoesNotContain(Strings.InactivityLogoutMessage, screen);
            Assert.Contains("== HomePage", screen);
        });

        [Theory]
        [InlineData("Complete", "Completed Claims")]
        [InlineData("COMPLETE", "Completed Claims")]
        [InlineData("In Review", "")]
        public void A_claim_is_grouped_under_completed_claims_by_its_review_status(string status, string group)
        {
            // Complete in any letter case groups a claim under Completed Claims; any other status
            // gives an empty group title.
            Assert.Equal(group, new ClaimReview { Title = status }.TemporaryTitle);
        }

        [Theory]
        [InlineData(false, true)]
        [InlineData(true, false)]
        public async Task Only_a_policy_with_an_inactive_pet_shows_previously_insured_pets(bool buddyActive, bool archivedShown)
        {
            // Buddy's Active flag is set in the portal's data before the app starts.
            await using var app = await SignedIn(portal =>
                portal.Data.Policies.SelectMany(p => p.Pets).Single(p => p.Name == "Buddy").Active = buddyActive);

            var screen = app.Run("tap MY PETS", "wait Policy Renewal Date");

            // An inactive Buddy leads to the Previously Insured Pets section, and his name is not
            // on the list screen; an active Buddy is listed and no such section appears.
            Assert.Equal(archivedShown, screen.Contains("Previously Insured Pets"));
            Assert.Equal(buddyActive, screen.Contains("Buddy"));
        }
    }
}
