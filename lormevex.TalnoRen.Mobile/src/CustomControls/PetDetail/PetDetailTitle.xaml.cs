/*
 * Grid-based control that loads its compiled XAML layout and then binds that layout to the control
 * itself.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using dmn = lormevex.TalnoRen.Domain;

namespace lormevex.TalnoRen.Mobile.CustomControls.PetDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class PetDetailTitle : Grid
    {
        public PetDetailTitle()
        {
            InitializeComponent();
            // XAML bindings without an explicit source resolve against this control's own
            // properties.
            BindingContext = this;    
        }
    }
}
