using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace TalnoRen.Tests
{
    /// <summary>Adding a pet, changing coverage and the new pet's photo.</summary>
    public class CoverageJobTests
    {
        /// <summary>
        /// Steps from the coverage page, past the Add New Pet page, to the acknowledgement page;
        /// every tap is followed by a wait for the next page's text.
        /// </summary>
        static readonly string[] ToFinalize = { "tap Next", "wait Add New Pet", "tap Next", "wait I Understand My Coverage Changes and New Policy Payment Totals" };
        /// <summary>
        /// Must follow ToFinalize: it toggles control 6 on the acknowledgement page that ToFinalize
        /// waited for, confirms, and waits for the home button of the confirmation page.
        /// </summary>
        static readonly string[] Purchase = { "toggle 6", "tap Confirm Purchase", "wait Back to Home" };

        [Fact]
        public async Task A_new_pet_is_added_bought_and_photographed()
        {
            await using var app = await AppHarness.StartSignedIn();
            app.Run("wait ADD PET", "tap 7", "wait Your Renewal Date:", "tap Next", "wait Tell Us About Your New Pet", "wait Under 6 months",
                "type 2 Fido", "tap 3", "tap 5", "tap 7", "pick 9 Beagle", "tap 12");
            // Next is tapped before any age is picked, so the form must refuse with its age
            // message instead of moving on.
            Assert.Contains("Please select your pet's age.", app.Run("tap Next"));
            // Once the age is picked the form moves to the coverage page, where the 80%
            // reimbursement is chosen; the confirmation later checks that figure.
            app.Run("pick 10 2 years", "tap Next", "wait Annual Deductible", "tap 80%");
            app.Run(ToFinalize);
            var confirmation = app.Run(Purchase);
            Assert.Contains("Fido is added", confirmation);
            Assert.Contains("Reimbursement: 80%", confirmation);
            Assert.Contains("camera: Take a photo", app.Run("tap Add a Picture", "wait NewPetCameraPage", "tap 1"));
            // Any existing file serves as the photo; the test assembly's own path surely exists.
            app.Run("photo " + typeof(CoverageJobTests).Assembly.Location);
            // A picture shows no text, so the photo is checked on the view model of the top page
            // of the navigation stack instead.
            Assert.NotNull(((lormevex.TalnoRen.Mobile.ViewModels.NewPetAdd.NewPetCameraViewModel)app.Phone.App.MainPage.Navigation.NavigationStack.Last().BindingContext).ImageSource);
            Assert.Contains("Fido", app.Run("back", "tap Back to Home", "wait Fido"));
            // The details line repeats the sex, breed and neuter choices made on the form, so it
            // proves those choices were sent with the new pet.
            Assert.Contains("Male, Beagle, Neutered", app.Run("tap 3", "wait Male, Beagle, Neutered"));
        }

        [Fact]
        public async Task A_pet_s_deductible_is_changed_and_bought()
        {
            await using var app = await AppHarness.StartSignedIn();
            app.Run("wait MY PETS", "tap 3", "wait Previously Insured Pets", "tap 1", "wait Change Coverage", "tap Change Coverage",
                "wait Rex’s Brightpaw Plan", "tap Change Coverage", "wait Annual Deductible", "tap $500");
            app.Run(ToFinalize);
            // The confirmation reports the old and new deductible, so the test also checks that
            // the $250 from the seeded data was replaced.
            Assert.Contains("Deductible: $250 to $500", app.Run(Purchase));
            // The portal's stored deductible for Rex on TR100001 proves the purchase reached the
            // portal and not only the screen.
            Assert.Contains("500", app.Portal.Data.Policies.First(p => p.Number == "TR100001").Pets.First(p => p.Name == "Rex").Coverage.Deductible);
        }

        [Theory]
        [InlineData("Update Renewal Policy", true)]
        [InlineData("Update Current Policy", false)]
        public async Task A_policy_about_to_renew_asks_which_policy_to_change(string choice, bool useRenewal)
        {
            await using var app = await AppHarness.StartSignedIn("msmith", "Smith#2024");
            app.Run("wait Policy #TR100002", "tap Policy #TR100002", "wait Bella", "tap Bella", "wait Change Coverage", "tap Change Coverage",
                "wait " + choice);
            Assert.Contains("Bella’s Brightpaw Plan", app.Run("tap " + choice, "wait Bella’s Brightpaw Plan"));
            // Single also asserts that the choice opened exactly one coverage session.
            Assert.Equal(useRenewal, app.Portal.Data.CoverageSessions.Single().UseRenewal);
        }

        [Fact]
        public async Task A_policy_renewing_within_five_days_can_t_be_changed()
        {
            await using var app = await AppHarness.StartSignedIn("msmith", "Smith#2024");
            var screen = app.Run("wait Policy #TR100003", "tap Policy #TR100003", "wait Luna", "tap Luna", "wait Change Coverage",
                "tap Change Coverage", "wait You Are Too Close to Renewal to Make Changes");
            // The warning page is checked by its page name, and the renewal choice offered at 496
            // must be absent.
            Assert.Contains("(RenewalWarningPage)", screen);
            Assert.DoesNotContain("Update Renewal Policy", screen);
        }

        [Fact]
        public async Task Cancel_from_a_step_ends_the_session_on_home()
        {
            await using var app = await AppHarness.StartSignedIn();
            app.Run("wait MY PETS", "tap 3", "wait Previously Insured Pets", "tap Add Pet", "wait Add New Pet", "tap Add New Pet",
                "wait Your Renewal Date:", "tap Next", "wait Tell Us About Your New Pet", "tap Cancel");
            // Cancel first asks for confirmation; ok accepts it, and the flow ends on the home
            // page.
            Assert.Contains("== HomePage ==", app.Run("ok", "wait ADD PET"));
        }

        [Fact]
        public async Task Cancelling_one_pet_s_changes_restores_its_coverage()
        {
            await using var app = await AppHarness.StartSignedIn();
            app.Run("wait MY PETS", "tap 3", "wait Previously Insured Pets", "tap 1", "wait Change Coverage", "tap Change Coverage",
                "wait Rex’s Brightpaw Plan", "tap Change Coverage", "wait Annual Deductible", "tap $500", "tap Next", "wait Cancel Changes");
            var review = app.Run("tap Cancel Changes", "wait Rex’s Brightpaw Plan");
            // Carriage returns are removed so the check holds whatever line endings the screen
            // text uses; the deductible is back to $250 after $500 was picked.
            Assert.Contains("Annual Deductible\n$250\n", review.Replace("\r", ""));
            Assert.DoesNotContain("Cancel Changes", review);
        }

        [Fact]
        public async Task A_session_the_portal_refuses_shows_the_error_page()
        {
            await using var app = await AppHarness.StartSignedIn();
            app.Run("wait MY PETS", "tap 3", "wait Previously Insured Pets", "tap 1", "wait Change Coverage");
            // The policy is cancelled in the portal's data after the pet page is open but before
            // Change Coverage is tapped, so the portal refuses the new session and the app shows
            // its error page.
            app.Portal.Data.Policies.First(p => p.Number == "TR100001").Canceled = true;
            Assert.Contains("(ChangeCoverageErrorPage)", app.Run("tap Change Coverage", "wait Back to Home"));
        }
    }
}
