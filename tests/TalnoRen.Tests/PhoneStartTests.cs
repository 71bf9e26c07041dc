/*
 * Starts the app with a status alert set on the portal and checks that the alert text shows and
 * the login form follows it.
 */
using System.Threading.Tasks;
using lormevex.TalnoRen.Domain;
using Xunit;

namespace TalnoRen.Tests
{
    public class PhoneStartTests
    {
        [Fact]
        public async Task The_app_starts_on_the_login_screen_after_its_status_check()
        {
            // Start's callback edits the portal's data before the app starts, so the status check
            // at launch already sees the alert.
            await using var app = await AppHarness.Start(portal =>
            {
                portal.Data.Alert.ShowAlert = true;
                portal.Data.Alert.AlertMessage = "Claims are paid late this week";
            });

            var screen = app.Run("wait Claims are paid late this week");

            // The "[1]" and "[2]" labels are the numbers that "type 1" and "type 2" steps target
            // in the other tests.
            Assert.Contains("Username\n[1] entry: \nPassword\n[2] entry: ", screen);
            Assert.Contains($"button \"{Strings.SIGNIN}\"", screen);
        }
    }
}
