/*
 * Walks new claims through the app's steps: details, invoice pages, pets and diagnoses, then
 * review and submit. Each test starts at the details step through AtDetails. A static constructor
 * writes an image file that the "photo" and "file" steps hand to the app as the camera or gallery
 * result. Results are checked both on screen and in the portal's pets, claims and claim sessions.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace TalnoRen.Tests
{
    public class SubmitClaimTests
    {
        /// <summary>
        /// One fixed path in the temp folder is shared by every test in the class, and the static
        /// constructor writes it once.
        /// </summary>
        static readonly string Invoice = Path.Combine(Path.GetTempPath(), "talnoren-invoice.png");

        static SubmitClaimTests()
        {
            // A 1x1 PNG, as a phone's camera or gallery would give it.
            File.WriteAllBytes(Invoice, Convert.FromBase64String(
                "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC"));
        }

        // From the login screen to the details step of a new claim, from Home's card or another entry.
        static async Task<AppHarness> AtDetails(string entry = "tap NEW CLAIM")
        {
            var app = await AppHarness.StartSignedIn();
            app.Run("wait NEW CLAIM");
            // The entry string is split on ';' so a single parameter can carry several steps, as
            // the MY PETS row does.
            app.Run(entry.Split(';'));
            app.Run("wait Start A Claim", "tap Start A Claim", "wait Invoice Amount");
            return app;
        }

        /// <summary>
        /// Turns a day count into the yyyy-MM-dd text that "pick" steps put into a date field. For
        /// example, 5 gives the date five days before today.
        /// </summary>
        static string Day(int daysAgo) => DateTime.Today.AddDays(-daysAgo).ToString("yyyy-MM-dd");

        [Fact]
        public async Task A_claim_with_a_photo_and_a_picked_file_is_submitted_and_shows_in_claim_status()
        {
            await using var app = await AtDetails();
            // The vet search starts from the account's zip code.
            Assert.Contains("Searching in Zip Code:\n75201", app.Run("screen"));
            // The vet is chosen but the amount is left empty, so Next stops with the amount
            // message.
            Assert.Contains("Please enter your invoice amount.", app.Run("type 2 a", "tap Lakewood", "tap Next"));

            // The invoice gets two pages, one from the camera and one from a picked file. Each
            // page must be confirmed with "Yes - Upload Page" before the next step.
            app.Run("type Invoice Amount 120.50", "pick 6 " + Day(5), "tap Next", "wait Select File",
                "tap Take Photo", "wait Capture Invoice", "tap 1", "photo " + Invoice, "tap Use Image", "wait Is this page part",
                "tap Yes - Upload Page", "wait Add another page", "tap Add another page", "tap Select File", "file " + Invoice,
                "wait Is this page part", "tap Yes - Upload Page", "wait Page 2", "tap Continue", "wait Mittens",
                "tap Rex", "tap Next - Add Pet Diagnosis", "wait Search for", "type 3 ear", "tap Ear infection", "tap Next");
            // The picked day, whatever this machine's time zone: the phone is on New York time, as the app converts to.
            Assert.Contains(DateTime.Today.AddDays(-5).ToString("M/d/yy"), app.Run("wait Submit Claim"));
            // Opens the invoice image from the review and comes back, to check that the review
            // still allows submitting afterwards.
            app.Run("tap 4", "wait ChooseImagePage", "back");
            var screen = app.Run("wait Submit Claim", "tap Submit Claim", "wait Start Another Claim");
            Assert.Contains("Claim for Rex\nLakewood Vet Clinic", screen);

            screen = app.Run("tap My Claims", "wait Claims Overview");
            // Last() picks the claim just added, on the assumption that the portal appends new
            // claims to the pet's list.
            var claim = app.Portal.Data.Policies.SelectMany(p => p.Pets).Single(p => p.Name == "Rex").Claims.Last();
            // The amount is checked as the decimal 120.50 the portal stored from the typed text.
            Assert.Equal((120.50m, "Ear infection", "Received"), (claim.Amount, claim.Diagnosis, claim.Status));
            Assert.Contains($"{claim.Number} | Lakewood Vet Clinic", screen);
        }

        [Fact]
        public async Task A_claim_for_two_pets_asks_a_diagnosis_for_each_and_makes_a_claim_for_each()
        {
            await using var app = await AtDetails();
            // Choosing two pets makes the diagnosis step go through them one by one: "Next Pet"
            // moves from Rex's diagnosis to Mittens's.
            app.Run("type 2 a", "tap Lakewood", "type Invoice Amount 99", "pick 6 " + Day(2), "tap Next", "wait Select File",
                "tap Select File", "file " + Invoice, "wait Is this page part", "tap Yes - Upload Page", "wait Add another page",
                "tap Continue", "wait Mittens", "tap Rex", "tap Mittens", "tap Next - Add Pet Diagnosis", "wait Next Pet",
                "type 3 vom", "tap Vomiting", "tap Next Pet", "wait Mittens", "type 3 ear", "tap Ear infection", "tap Next");

            var screen = app.Run("wait Submit Claim", "tap Submit Claim", "wait Start Another Claim");

            Assert.Contains("Claim for Rex", screen);
            Assert.Contains("Claim for Mittens", screen);
            // Diagnoses are read in the order the portal lists the pets, which is the order the
            // expected array follows.
            var claims = app.Portal.Data.Policies.SelectMany(p => p.Pets).Where(p => p.Name is "Rex" or "Mittens").Select(p => p.Claims.Last().Diagnosis);
            Assert.Equal(new[] { "Vomiting", "Ear infection" }, claims);
        }

        [Theory]
        [InlineData(10000, "tap Next", "The claim submission period is your policy year plus 60 days")]
        [InlineData(-30, "tap Next", "Please enter an invoice date that is not in the future.")]
        [InlineData(0, "tap Multi-day Hospital Stay", "A multi-day invoice cannot have the same start date and end date.")]
        [InlineData(0, "tap Multi-day Hospital Stay;tap Next", "A multi-day invoice cannot have the same start date and end date.")]
        public async Task An_invoice_date_outside_the_claim_rules_is_refused_on_the_details_step(int daysAgo, string then, string message)
        {
            await using var app = await AtDetails();

            app.Run("type 2 a", "tap Lakewood", "type Invoice Amount 80", "pick 6 " + Day(daysAgo));
            var screen = app.Run(then.Split(';'));

            Assert.Contains(message, screen);
            // The app must stay on the details page after refusing the date.
            Assert.Contains("(SubmitDetailsPage)", screen);
        }

        [Fact]
        public async Task A_page_answered_no_is_removed_from_the_invoice()
        {
            await using var app = await AtDetails();
            app.Run("type 2 a", "tap Lakewood", "type Invoice Amount 80", "pick 6 " + Day(3), "tap Next", "wait Select File",
                "tap Select File", "file " + Invoice, "wait Is this page part");

            // Removing the only page returns to file selection with no page listed.
            var screen = app.Run("tap No - Remove Page", "wait Select File");

            Assert.DoesNotContain("Page 1", screen);
        }

        [Theory]
        [InlineData("tap NEW CLAIM")]
        [InlineData("tap MY PETS;wait Start A New Claim;tap Start A New Claim")]
        public async Task Cancelling_a_claim_asks_then_returns_home_and_deletes_the_session(string entry)
        {
            await using var app = await AtDetails(entry);
            // Starting a claim opens exactly one session on the portal.
            Assert.Single(app.Portal.Data.ClaimSessions);

            // "ok" confirms the cancel question.
            var screen = app.Run("tap Cancel", "ok", "wait NEW CLAIM");

            Assert.StartsWith("== HomePage ==", screen);
            // Cancelling deletes the session on the portal, not only in the app.
            Assert.Empty(app.Portal.Data.ClaimSessions);
        }
    }
}
