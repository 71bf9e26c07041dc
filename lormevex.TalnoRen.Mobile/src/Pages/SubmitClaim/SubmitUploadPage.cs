/*
 * Code-behind for an upload page that asks its view model to refresh when shown and sends the
 * hardware back button to that view model's back command.
 */
using System;
using lormevex.TalnoRen.Mobile.CustomRenderers;
using lormevex.TalnoRen.Mobile.ViewModels;
using lormevex.TalnoRen.Mobile.ViewModels.SubmitClaim;
using Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.SubmitClaim
{
    public partial class SubmitUploadPage : CustomContentPage
    {
        public SubmitUploadPage()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            if (this.BindingContext is BaseViewModel vm)
            {
                await vm.RefreshPageIfNecessaryAsync();
            }
        }

        protected override bool OnBackButtonPressed()
        {
            if (this.BindingContext is SubmitUploadViewModel vm)
            {
                vm.BackButtonCmd.Execute(null);
                // Returning true marks the press as handled, so the page is not popped by default
                // navigation.
                return true;
            }
            // Any other binding context keeps the default back behaviour.
            return base.OnBackButtonPressed();
        }

    }
}
