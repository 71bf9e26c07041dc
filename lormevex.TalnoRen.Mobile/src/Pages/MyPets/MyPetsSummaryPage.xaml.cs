/*
 * Code-behind for a Xamarin.Forms page whose constructor only loads its compiled XAML layout,
 * adding no behavior of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using lormevex.TalnoRen.Mobile.ViewModels.MyPets;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Mobile.Extensions;
using Acr.UserDialogs;
using Autofac;

namespace lormevex.TalnoRen.Mobile.Pages.MyPets
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyPetsSummaryPage : ContentPage
    {
        public MyPetsSummaryPage()
        {
			// Builds the controls declared in the paired XAML; without this call the page renders
			// empty.
			InitializeComponent();
        }
    }
}
