using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using lormevex.TalnoRen.Mobile.ViewModels.MyPets;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Mobile.Extensions;
using lormevex.TalnoRen.Service.Misc;
using Acr.UserDialogs;
using lormevex.TalnoRen.Service.Services.Managers;
using lormevex.TalnoRen.Domain.Interfaces;
using Autofac;
using lormevex.TalnoRen.Mobile.Helpers;
using lormevex.TalnoRen.Service.Misc.Reporting;
using lormevex.TalnoRen.Mobile.PageModels;
using lormevex.TalnoRen.Mobile.Services.Transitions;

namespace lormevex.TalnoRen.Mobile.Pages.MyPets
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyPetsSummaryPage : ContentPage
    {
        /// <summary>
        /// Bindings such as MyPets, IsBusy and PageTitle resolve only after a BindingContext is
        /// assigned, and this constructor assigns none.
        /// </summary>
        public MyPetsSummaryPage()
        {
			// This builds the XAML tree, so named elements such as petlist stay null until it has
			// run.
			InitializeComponent();
        }
    }
}
