/*
 * A Frame-based control whose constructor only builds its XAML-declared content through
 * InitializeComponent; it adds no properties or handlers of its own.
 */
using lormevex.TalnoRen.Mobile.Helpers;
using Acr.UserDialogs;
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
        }
    }
}
