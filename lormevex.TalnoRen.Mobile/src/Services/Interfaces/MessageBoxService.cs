/*
 * Shows an action sheet over the application's current main page and returns the chosen button
 * text.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.Services.Interfaces
{
    public class MessageBoxService : IMessageBoxService
    {
        private static Page CurrentMainPage => Application.Current.MainPage;

        public async Task<string> ShowActionSheet(string title, string cancel, string destruction = null, params string[] buttons)
        {
            // A null button array is swapped for an empty one before display.
            var buttonList = buttons ?? new string[] { };
            return await CurrentMainPage.DisplayActionSheet(title, cancel, destruction, buttonList);
        }

    }
}
