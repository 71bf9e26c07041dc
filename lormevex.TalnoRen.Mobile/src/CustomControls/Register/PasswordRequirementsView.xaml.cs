/*
 * Code-behind for a Xamarin.Forms view whose content comes entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using lormevex.TalnoRen.Domain;

namespace lormevex.TalnoRen.Mobile.CustomControls.Register
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PasswordRequirementsView : ContentView
    {
        public PasswordRequirementsView()
        {
            // Builds the XAML-declared children; without this call the view would render empty.
            InitializeComponent();
        }
    }
}
