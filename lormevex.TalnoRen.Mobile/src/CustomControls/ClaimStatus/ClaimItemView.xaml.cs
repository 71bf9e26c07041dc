/*
 * A StackLayout view with compiled XAML markup, which binds to its own members.
 */
using Xamarin.Forms.Xaml;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.CustomControls.ClaimStatus
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ClaimItemView : StackLayout
    {
        #region Constructors
        public ClaimItemView()
        {
            InitializeComponent();
            // Set after InitializeComponent so the XAML bindings resolve against this view instead
            // of an inherited parent context.
            BindingContext = this;
        }
        #endregion
    }
}
