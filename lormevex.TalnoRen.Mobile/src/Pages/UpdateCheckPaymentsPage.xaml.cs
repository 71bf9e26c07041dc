/*
 * Xamarin.Forms page built from compiled XAML; the view-model constructor shows the navigation bar
 * and binds the page to the supplied view model.
 */
using lormevex.TalnoRen.Mobile.ViewModels.Payments;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class UpdateCheckPaymentsPage : ContentPage
    {
        /// <summary>
        /// Leaves BindingContext unset, so XAML bindings show nothing until one is assigned.
        /// </summary>
        public UpdateCheckPaymentsPage()
        {
            InitializeComponent ();
        }

        public UpdateCheckPaymentsPage(UpdateCheckPaymentsViewModel vm)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, true);
            BindingContext = vm;
        }
	}
}
