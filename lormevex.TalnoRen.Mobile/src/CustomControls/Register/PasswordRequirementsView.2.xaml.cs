/*
 * A ContentView whose constructor only loads the layout declared in its XAML through
 * InitializeComponent.
 */
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.CustomControls.Register
{
    public partial class PasswordRequirementsView : ContentView
    {
        public PasswordRequirementsView()
        {
            InitializeComponent();
        }
    }
}
