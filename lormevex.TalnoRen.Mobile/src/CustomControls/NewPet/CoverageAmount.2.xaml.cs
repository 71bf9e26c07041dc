/*
 * A Frame-based control whose constructor only builds its XAML-declared layout through
 * InitializeComponent.
 */
using lormevex.TalnoRen.Domain.Constant;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.CustomControls.NewPet
{
    public partial class CoverageAmount : Frame
    {
        public CoverageAmount()
        {
            InitializeComponent();
        }
    }
}
