/*
 * Xamarin.Forms page whose content is defined in its compiled XAML; the code-behind only loads it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace lormevex.TalnoRen.Mobile.Pages.Coverage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeCoverageErrorPage : ContentPage
    {
        public ChangeCoverageErrorPage()
        {
            // Builds the controls declared in the page's XAML; without this call the page stays
            // empty.
            InitializeComponent();
        }
    }
}
