/*
 * Constructs a Xamarin.Forms content page by loading its XAML markup, compiled at build time.
 */
using lormevex.TalnoRen.Domain;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.Payments
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdateBillingAddressPage : ContentPage
    {
        public UpdateBillingAddressPage()
        {
            // Builds the elements declared in the markup, so they exist before any code uses them.
            InitializeComponent();
        }
    }
}
