/*
 * Code-behind for the address review page that only builds its XAML controls; it sets no binding
 * context itself.
 */
using lormevex.TalnoRen.Mobile.Resources.Strings;
using lormevex.TalnoRen.Mobile.ViewModels.MyAccount;
using lormevex.TalnoRen.Service.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages
{
	public partial class AddressReviewPage : ContentPage
	{
		public AddressReviewPage()
		{
			InitializeComponent();
		}   
    }
}
