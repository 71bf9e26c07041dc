/*
 * Content view whose layout comes entirely from its XAML; the code only loads that layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginLogo : ContentView
    {
        public LoginLogo()
        {
            InitializeComponent();
        }
    }
}
