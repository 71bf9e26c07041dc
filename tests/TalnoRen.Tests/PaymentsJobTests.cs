/*
 * Each test drives the signed-in app to PAYMENT SETTINGS through OpenPayments, then runs more
 * steps with Run, which takes a list of scripted steps and returns the screen text reached after
 * the last one. Most checks read that text, and some also read the portal's stored policy data to
 * confirm the change reached the server. Both the card flow and the bank account flow first enter
 * a bad value and expect a message, then enter a good value on the same form, so the second Run
 * continues from the error state.
 */
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace TalnoRen.Tests
{
    public class PaymentsJobTests
    {
        // Signs in, declines fingerprint sign-in, picks the first policy where there are two, and opens PAYMENT SETTINGS.
        static async Task<AppHarness> OpenPayments(string username, string password)
        {
            // The returned harness is not disposed here, so the caller owns it and releases it
            // with await using.
            var app = await AppHarness.StartSignedIn(username, password);
            if (username == "msmith")
                app.Run("wait Which policy", "tap 1");
            // Waiting for "Reimbursement Method" makes the page's content loaded before any test
            // reads the screen or taps on it.
            app.Run("wait PAYMENT SETTINGS", "tap PAYMENT SETTINGS", "wait Reimbursement Method");
            return app;
        }

        [Fact]
        public async Task Payments_shows_the_card_the_reimbursement_method_and_the_billing_address()
        {
            await using var app = await OpenPayments("jdoe", "Secret#1");

            var screen = app.Run("screen");

            // The newline between label and value reflects how the screen text lays out a label
            // with its value, so the label and the masked number must be adjacent.
            Assert.Contains("Credit Card\n************1111", screen);
            Assert.Contains("Check by mail", screen);
            Assert.Contains("Billing Address\n2500 Cedar Springs Rd", screen);
        }

        [Fact]
        public async Task A_card_is_checked_saved_and_shown()
        {
            await using var app = await OpenPayments("jdoe", "Secret#1");

            // "type N" fills the entry numbered N on the screen. A three-digit card number must be
            // refused before anything reaches the portal.
            var screen = app.Run("tap Edit Card", "wait Save Changes", "type 4 123", "tap Save Changes");
            Assert.Contains("Please enter your Card Number.", screen);

            // The expiry year is the current year plus two, so the card never counts as expired
            // whenever the test runs. The final wait on the masked last four digits holds the
            // steps until the saved card is shown.
            screen = app.Run("type 1 4000056655665556", "pick 2 March", $"pick 3 {System.DateTime.Now.Year + 2}", "tap Save Changes", "wait ************5556");
            Assert.Contains("Credit Card", screen);
            // The portal keeps the full number for policy TR100001, the policy this account's
            // payments page shows.
            Assert.Equal("4000056655665556", app.Portal.Data.Policies.Single(p => p.Number == "TR100001").Billing.CardNumber);
        }

        /// <summary>
        /// Each row has its own button and label, because an account that already pays by direct
        /// deposit shows "Edit Account" rather than the change button.
        /// </summary>
        [Theory]
        [InlineData("jdoe", "Secret#1", "Change to Direct Deposit", "Direct deposit")]
        [InlineData("msmith", "Smith#2024", "Edit Account", "Checking Account")]
        public async Task A_bank_account_with_a_wrong_routing_number_is_refused_then_saved_and_shown(
            string username, string password, string button, string shown)
        {
            await using var app = await OpenPayments(username, password);

            // The refused routing number differs from the accepted one in its last digit only, so
            // the refusal comes from more than a length or digit check.
            var screen = app.Run("tap " + button, "wait Save Changes", "type 1 011000016", "type 2 55512345", "tap Save Changes");
            Assert.Contains("Please enter your 9 digit Routing Number.", screen);

            // Only the routing field is retyped: the account number typed before the refusal is
            // still in field 2 and is what "****2345" later shows.
            screen = app.Run("type 1 011000015", "tap Save Changes", "wait *****0015");
            Assert.Contains(shown, screen);
            Assert.Contains("****2345", screen);
        }

        [Fact]
        public async Task Reimbursement_changes_to_check_by_mail()
        {
            await using var app = await OpenPayments("msmith", "Smith#2024");

            // "tap 1" ticks the agreement that appears with "I Agree" before Save Changes is
            // tapped.
            var screen = app.Run("tap Change to Check Payment", "wait I Agree", "tap 1", "tap Save Changes", "wait Check by mail");

            Assert.Contains("Change to Direct Deposit", screen);
            // Value 1 in ReimbursementMethod is what the portal stores once check by mail is
            // chosen for policy TR100002.
            Assert.Equal(1, app.Portal.Data.Policies.Single(p => p.Number == "TR100002").Billing.ReimbursementMethod);
        }

        [Fact]
        public async Task The_billing_address_changed_from_my_account_shows_on_payments()
        {
            await using var app = await OpenPayments("jdoe", "Secret#1");

            // The billing address is changed from ADDRESS & ACCOUNT, not from the payments page,
            // so this checks that the payments page reloads it rather than keeping an earlier
            // copy.
            app.Run("back", "wait ADDRESS & ACCOUNT", "tap ADDRESS & ACCOUNT", "wait Billing Address", "tap 5", "wait Same as Mailing",
                "tap 1", "type 2 10 Elm St", "type 4 Austin", "pick 5 Texas", "type 6 78701", "tap Save", "wait 10 Elm St");
            // Leaving and reopening PAYMENT SETTINGS forces the page to load again after the
            // change.
            var screen = app.Run("back", "wait PAYMENT SETTINGS", "tap PAYMENT SETTINGS", "wait Reimbursement Method");

            Assert.Contains("Billing Address\n10 Elm St", screen);
        }
    }
}
