/*
 * Code-behind for a compiled-XAML content page; the view-model constructor shows the navigation
 * bar and binds the page to that view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using lormevex.TalnoRen.Mobile.ViewModels.Payments;

namespace lormevex.TalnoRen.Mobile.Pages {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class UpdateBillingPage : ContentPage {
		/// <summary>
		/// Leaves BindingContext unset, so XAML bindings stay empty until a context is assigned.
		/// </summary>
		public UpdateBillingPage() {
			InitializeComponent();
		}

		public UpdateBillingPage(UpdateBillingViewModel vm) {
			InitializeComponent();
			NavigationPage.SetHasNavigationBar(this, true);
			BindingContext = vm;
		}
	}
}
