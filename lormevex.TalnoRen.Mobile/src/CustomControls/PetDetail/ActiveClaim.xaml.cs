/*
 * A compiled-XAML Frame that loads its markup on construction and binds to itself.
 */
namespace lormevex.TalnoRen.Mobile.CustomControls.PetDetail
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActiveClaim : Frame
    {
        public ActiveClaim()
        {
            InitializeComponent();
            // Bindings in the markup resolve against this control, not an inherited page context.
            this.BindingContext = this;
        }
    }
}
