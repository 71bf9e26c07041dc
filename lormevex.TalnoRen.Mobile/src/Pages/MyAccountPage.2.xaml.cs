/*
 * Code-behind for the account page, which can be bound to a MyAccountViewModel and sets its
 * heading texts from AppResources.
 */
using lormevex.TalnoRen.Mobile.Resources.Strings;
using lormevex.TalnoRen.Mobile.ViewModels.MyAccount;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages
{
	public partial class MyAccountPage : ContentPage
	{
		public MyAccountPage()
		{
			InitializeComponent();
		}

        public MyAccountPage(MyAccountViewModel vm) : this()
        {
            BindingContext = vm;
        }

        protected override void OnAppearing()
        {
            // Both labels are re-read from AppResources on every appearance, not once at
            // construction.
            AccountLabel.Text = AppResources.MyAccountTitle;
			AccountDetails.Text = AppResources.YourAccountDetailsText;
        }
    }
}
