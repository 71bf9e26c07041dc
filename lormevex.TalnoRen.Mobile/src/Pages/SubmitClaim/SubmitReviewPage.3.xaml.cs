using Acr.UserDialogs;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Mobile.Controls.Magnifier;
using lormevex.TalnoRen.Mobile.Pages.Benefits;
using lormevex.TalnoRen.Service;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Models;
using lormevex.TalnoRen.Mobile.Helpers;
using lormevex.TalnoRen.Mobile.Strings;
using lormevex.TalnoRen.Service.Models.Response.RegisterDevice;
using lormevex.TalnoRen.Service.Models.Response.Reimbursements;
using lormevex.TalnoRen.Service.Plugins;
using GalaSoft.MvvmLight.Helpers;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubmitReviewPage : ContentPage
    {
        SubmitReviewViewModel viewModel;

        public SubmitReviewPage()
        {
            InitializeComponent();
        
            viewModel = new SubmitReviewViewModel();

            BindingContext = viewModel;
#if DEBUG
            AwayTimerLabel.IsVisible = true;
#endif

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (Device.RuntimePlatform == Device.Android)
            {
                (Application.Current as App).IsPaused = false;
            }

            if (viewModel.Error != null)
            {
                Device.BeginInvokeOnMainThread(async () => await UserDialogs.Instance.AlertAsync(new AlertConfig()
                    .SetMessage(viewModel.Error.Message)
                    .SetTitle(viewModel.Error.Title)
                    .SetOkText(AppResources.DlgOkButton)
                    .SetOnAction((obj) =>
                    {
                        if (viewModel.Error.Title == AppResources.ReviewSubmissionFailedHeader)
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await Navigation.PopAsync();
                            });
                        }
                    })));
            }
        }

        protected override void OnDisappearing()
        {
            (Application.Current as App).IsPaused = true;

            base.OnDisappearing();
        }

        void ShowLessViewAllButton_Clicked(object sender, EventArgs e)
        {
            viewModel.ToggleViewAllButton();
        }

        private void CategoriesTypeList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {

        }

        private void TypeList_ItemTapped(object sender, ItemTappedEventArgs e)
        {

        }
    }
}
