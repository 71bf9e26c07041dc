/*
 * A Grid-based control whose code only calls InitializeComponent, so its rows, columns and
 * children come from its XAML.
 */
using lormevex.Image;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.PetDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PetDetailTitle : Grid
    {
        public PetDetailTitle()
        {
            InitializeComponent();
        }
    }
}
