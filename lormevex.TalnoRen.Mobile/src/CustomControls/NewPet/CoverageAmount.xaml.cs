/*
 * Frame control whose XAML bindings resolve against the control itself, not an inherited context.
 */
using Xamarin.Forms;
namespace lormevex.TalnoRen.Mobile.CustomControls.NewPet
{
    public partial class CoverageAmount : Frame
    {
        public CoverageAmount()
        {
            InitializeComponent();
            this.BindingContext = this;
        }
    }
}
