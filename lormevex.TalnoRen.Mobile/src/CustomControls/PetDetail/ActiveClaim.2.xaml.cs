/*
 * A Frame-based control with no logic of its own: the constructor only calls InitializeComponent,
 * so all its content comes from its XAML.
 */
using lormevex.Image;
using lormevex.TalnoRen.Domain.Enums.Claim;
using lormevex.TalnoRen.Mobile.Models.CustomControl;
using lormevex.TalnoRen.Service.Contracts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.PetDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActiveClaim : Frame
    {
        public ActiveClaim()
        {
            InitializeComponent();

        }
    }
}
