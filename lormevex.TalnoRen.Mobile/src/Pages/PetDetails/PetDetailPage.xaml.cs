/*
 * Builds the pet detail page from XAML, then gives its claim list the row template that hands each
 * claim item to a ClaimItemView.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace lormevex.TalnoRen.Mobile.Pages.PetDetails
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PetDetailPage : ContentPage
    {
        public PetDetailPage()
        {
            InitializeComponent();
            // Set after InitializeComponent, since ClaimsList is unset before it runs.
            ClaimsList.ItemTemplate = ClaimItemTemplate;
            // XAML bindings resolve against this page's own properties.
            this.BindingContext = this;
        }
    }
}
