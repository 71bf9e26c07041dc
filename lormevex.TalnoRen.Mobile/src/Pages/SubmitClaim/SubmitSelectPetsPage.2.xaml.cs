/*
 * The container's INavigationService goes both to the CustomContentPage base and to the
 * pet-selection view model, and the page then binds to that view model.
 */
using lormevex.TalnoRen.Mobile.CustomRenderers;
using lormevex.TalnoRen.Mobile.Resources.Services;
using lormevex.TalnoRen.Mobile.ViewModels.SubmitClaim;
using GalaSoft.MvvmLight.Ioc;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubmitSelectPetsPage : CustomContentPage
    {
        public SubmitSelectPetsPage(SubmitSelectPetsViewModel vm) : base(SimpleIoc.Default.GetInstance<INavigationService>())
        {
            InitializeComponent();

            // Assigned before binding, so the view model can navigate as soon as the page uses it.
            vm.NavigationService = SimpleIoc.Default.GetInstance<INavigationService>();

            BindingContext = vm;
        }
    }
}
