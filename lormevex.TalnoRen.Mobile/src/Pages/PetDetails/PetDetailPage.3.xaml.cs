/*
 * Code-behind with no logic; the constructor only loads the compiled XAML and sets no binding
 * context.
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
        }
    }
}
