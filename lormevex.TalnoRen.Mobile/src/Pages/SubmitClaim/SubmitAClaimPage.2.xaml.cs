/*
 * Passes the container's INavigationService to the CustomContentPage base and to the view model,
 * then binds the page to that view model.
 */
using Akavache;
using lormevex.TalnoRen.Mobile.CustomRenderers;
using lormevex.TalnoRen.Mobile.Resources.Services;
using lormevex.TalnoRen.Mobile.ViewModels.SubmitClaim;
using GalaSoft.MvvmLight.Ioc;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubmitAClaimPage : CustomContentPage
    {
        public SubmitAClaimPage(SubmitAClaimViewModel vm) : base(SimpleIoc.Default.GetInstance<INavigationService>())
        {
            InitializeComponent();

            // Set before BindingContext, so the view model already has navigation when bindings
            // first read it.
            vm.NavigationService = SimpleIoc.Default.GetInstance<INavigationService>();

            BindingContext = vm;
        }
    }
}
