/*
 * Code-behind for the privacy policy page; it only builds the compiled XAML layout, with no
 * binding context.
 */
using lormevex.TalnoRen.Mobile.Utils;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.Pages.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrivacyPolicyPage : ContentPage
    {
        public PrivacyPolicyPage()
        {
            InitializeComponent();
        }
    }
}
