/*
 * Builds the pet summary page from its compiled XAML and hands the pet list element a view model
 * obtained from the application's service locator, so only that list, not the whole page, binds to
 * it.
 */
namespace lormevex.TalnoRen.Mobile.Pages.MyPets
{
    using lormevex.TalnoRen.Mobile.Converters;
    using lormevex.TalnoRen.Mobile.Extensions;
    using lormevex.TalnoRen.Mobile.Pages.Home;
    using lormevex.TalnoRen.Mobile.Services;
    using lormevex.TalnoRen.Mobile.Support;
    using lormevex.TalnoRen.Mobile.ViewModels.Events;
    using lormevex.TalnoRen.Mobile.ViewModels.MyPets;
    using lormevex.TalnoRen.Mobile.ViewModels.Navigation;
    using lormevex.TalnoRen.Mobile.ViewModels.Reconfigurations;
    using lormevex.TalnoRen.Mobile.ViewModels.Shared;
    using lormevex.TalnoRen.Service.Services;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using Xamarin.Essentials;
    using Xamarin.Forms;
    using Xamarin.Forms.Markup;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyPetsSummaryPage : ContentPage
    {
        public MyPetsSummaryPage()
        {
            // Must run first: it creates the XAML-declared elements, including petlist, which the
            // next line uses.
            InitializeComponent();
			petlist.BindingContext = (Application.Current as App).ServiceLocator.GetInstance<IMyPetsSummaryViewModel>();
        }
    }
}
