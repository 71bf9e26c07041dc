using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace TalnoRen.Tests
{
    /// <summary>My Account and its changes, from the login screen.</summary>
    public class MyAccountJobsTests
    {
        static async Task<AppHarness> OnMyAccount(string username, string password, string policy = null)
        {
            var app = await AppHarness.StartSignedIn(username, password);
            // When a policy number is given, its row is opened before the account tile; the msmith
            // tests use this to pick the policy they change.
            if (policy != null)
                app.Run("wait " + policy, "tap " + policy);
            // Waiting for "Mailing Address" makes sure the account screen has loaded before a test
            // reads or taps it.
            app.Run("wait ADDRESS & ACCOUNT", "tap ADDRESS & ACCOUNT", "wait Mailing Address");
            return app;
        }

        [Fact]
        public async Task My_account_shows_the_holders_details_and_edit_links()
        {
            await using var app = await OnMyAccount("jdoe", "Secret#1");

            var screen = app.Run("screen");

            Assert.Contains("[1] Phone | (214) 555-0142", screen);
            Assert.Contains("[2] Username | jdoe", screen);
            Assert.Contains("[4] Mailing Address | 2500 Cedar Springs Rd", screen);
            Assert.Contains("[5] Billing Address | 2500 Cedar Springs Rd", screen);
        }

        [Fact]
        public async Task Change_phone_asks_for_a_number_then_saves_it()
        {
            await using var app = await OnMyAccount("jdoe", "Secret#1");

            // Saving with the field still empty must raise the prompt rather than save, before a
            // valid number is typed.
            Assert.Contains("Please enter your new Phone Number", app.Run("tap Phone", "tap Save Changes"));
            var screen = app.Run("type 1 2145550199", "tap Save Changes", "wait 0199");

            Assert.Contains("[1] Phone | (214) 555-0199", screen);
        }

        [Fact]
        public async Task Change_username_renames_the_account_for_the_next_sign_in()
        {
            await using var app = await OnMyAccount("jdoe", "Secret#1");

            // Waiting for the new username on the screen means the save has been answered before
            // the header is checked.
            var screen = app.Run("tap Username", "type 1 janedoe", "tap Save Changes", "wait Username | janedoe");
            Assert.Contains("Jane Doe\njanedoe\n", screen);
            app.Run("tap Sign Out");

            // Signing in as janedoe with the unchanged password shows the rename reached the
            // portal's account, not just the screen.
            Assert.Contains("ADDRESS & ACCOUNT", app.SignIn("janedoe", "Secret#1", "ADDRESS & ACCOUNT"));
        }

        [Fact]
        public async Task Change_password_lets_the_user_sign_in_with_the_new_one()
        {
            await using var app = await OnMyAccount("jdoe", "Secret#1");

            Assert.Contains("Please enter correct password.", app.Run("tap Password", "type 1 Wrong#999", "type 2 Newpass#22",
                "type 3 Newpass#22", "tap Save Changes"));
            // Reading the portal's data directly proves the wrong current password left the stored
            // password unchanged.
            Assert.Equal("Secret#1", app.Portal.Data.Account("jdoe").Password);
            // "ok" dismisses the alert, and all three fields are typed again before saving.
            Assert.Contains("Password has been updated", app.Run("ok", "type 1 Secret#1", "type 2 Newpass#22",
                "type 3 Newpass#22", "tap Save Changes"));
            app.Run("wait Sign Out", "tap Sign Out");

            Assert.Contains("ADDRESS & ACCOUNT", app.SignIn("jdoe", "Newpass#22", "ADDRESS & ACCOUNT"));
        }

        [Fact]
        public async Task Change_mailing_address_to_another_rating_zip_is_confirmed_on_review()
        {
            await using var app = await OnMyAccount("msmith", "Smith#2024", "TR100002");

            var review = app.Run("tap Mailing Address", "type 1 2500 Cedar Springs Rd", "type 3 Dallas", "pick 4 Texas",
                "type 5 75201", "tap Continue to Review", "wait Confirm & Submit");
            Assert.Contains("New Annual Payment\n$786.19\n", review);
            var screen = app.Run("tap I accept", "tap Confirm & Submit", "wait Dallas");

            Assert.Contains("[4] Mailing Address | 2500 Cedar Springs Rd Dallas, TX 75201", screen);
            // The change must also reach the portal's copy of the policy's physical address, not
            // only the mailing address shown.
            Assert.Equal("75201", app.Portal.Data.Policies.Single(p => p.Number == "TR100002").PhysicalAddress.Zip);
        }

        [Fact]
        public async Task Change_mailing_address_is_refused_in_the_renewal_period()
        {
            await using var app = await OnMyAccount("msmith", "Smith#2024", "TR100003");

            var screen = app.Run("tap Mailing Address");

            Assert.Contains("Your policy is renewing within five days", screen);
            Assert.DoesNotContain("Continue to Review", screen);
        }
    }
}
