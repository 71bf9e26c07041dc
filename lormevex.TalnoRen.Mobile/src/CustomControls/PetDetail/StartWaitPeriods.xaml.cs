/*
 * A Frame control built from compiled XAML, whose bindings read from the control itself.
 */
using lormevex.TalnoRen.Domain;
using Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.PetDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StartWaitPeriods : Frame
    {
        public StartWaitPeriods()
        {
            InitializeComponent();
            // Binding to itself replaces any context inherited from the parent, so XAML bindings
            // resolve against this control's properties.
            BindingContext = this;
        }
    }
}
