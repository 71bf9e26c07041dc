/*
 * Builds a Xamarin.Forms page whose layout comes entirely from its compiled XAML; the constructor
 * adds no state or behaviour of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Mobile.Effects;

namespace lormevex.TalnoRen.Mobile.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimSupportPage : ContentPage
    {

        // -----------------------------------------------------------------------------------------------------------------------------------
        public ClaimSupportPage()
        {
            // Creates the elements declared in the paired XAML, so any code that uses named
            // elements must come after this call.
            InitializeComponent();
        }

        // -----------------------------------------------------------------------------------------------------------------------------------



        
    }
}
