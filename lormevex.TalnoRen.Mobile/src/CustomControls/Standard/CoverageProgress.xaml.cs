/*
 * Code-behind for a StackLayout control whose compiled XAML markup is loaded when it is
 * constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.Standard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CoverageProgress : StackLayout
    {
        public CoverageProgress()
        {
            InitializeComponent();
            // Makes the XAML bindings resolve against this control's own members instead of an
            // inherited page context.
            BindingContext = this;
        }
    }
}
