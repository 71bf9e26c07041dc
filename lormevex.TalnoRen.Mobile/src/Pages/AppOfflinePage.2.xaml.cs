/*
 * Code-behind for the offline page, which builds its controls and then binds the injected
 * AppOfflineViewModel so its bindings resolve against it.
 */
using lormevex.TalnoRen.Mobile.ViewModels.AppOffline;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.Pages
{
	public partial class AppOfflinePage : ContentPage
	{
		public AppOfflinePage(AppOfflineViewModel vm)
		{
			InitializeComponent();
			BindingContext = vm;
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
		}
	}
}
