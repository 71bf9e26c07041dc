/*
 * A StackLayout control built from compiled XAML that acts as its own binding context.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.Standard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CoverageItem : StackLayout
    {
        public CoverageItem()
        {
            InitializeComponent();
            // Markup bindings resolve against this control instead of any context inherited from a
            // parent.
            BindingContext = this;
        }
    }
}
