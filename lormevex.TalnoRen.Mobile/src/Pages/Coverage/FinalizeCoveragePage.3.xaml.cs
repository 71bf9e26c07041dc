/*
 * Code-behind for the finalize coverage page: the constructor builds the compiled XAML layout, and
 * no binding context is assigned in this code.
 */
using lormevex.TalnoRen.Mobile.Controls;
using lormevex.TalnoRen.Mobile.Extensions;
using lormevex.TalnoRen.Mobile.Pages.CustomizePolicy;
using lormevex.TalnoRen.Mobile.Pages.Main;
using lormevex.TalnoRen.Mobile.Utils;
using lormevex.TalnoRen.Mobile.ViewModels;
using lormevex.TalnoRen.Mobile.ViewModels.CustomizePolicy;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Application = Xamarin.Forms.Application;

namespace lormevex.TalnoRen.Mobile.Pages.Coverage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FinalizeCoveragePage : ContentPage
    {
        public FinalizeCoveragePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds nothing of its own; calling base.OnAppearing keeps whatever the ContentPage base
        /// does when the page appears.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
