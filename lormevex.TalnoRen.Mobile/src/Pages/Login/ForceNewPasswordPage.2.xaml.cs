/*
 * Loads the page's compiled XAML and binds it to the ForceNewPasswordViewModel passed in.
 */
using lormevex.TalnoRen.Mobile.CustomRenderers;
using lormevex.TalnoRen.Mobile.Resources.Services;
using lormevex.TalnoRen.Mobile.ViewModels.Login;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForceNewPasswordPage
    {
        #region Constructor
        public ForceNewPasswordPage(ForceNewPasswordViewModel vm) : base()
        {
            InitializeComponent();

            // Assigned after InitializeComponent, so the bindings attach to controls that already
            // exist.
            BindingContext = vm;
        }
        #endregion
    }
}
