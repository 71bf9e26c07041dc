/*
 * Home screen that binds the given view model, hides the navigation bar, refreshes the view model
 * whenever the page appears, and resizes the logo to the page height on every layout pass.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using lormevex.TalnoRen.Mobile.ViewModels;

namespace lormevex.TalnoRen.Mobile.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPage
    {
        #region Constructors

        public HomePage(HomeViewModel vm)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            BindingContext = vm;
        }

        #endregion


        #region Overriden Methods

        /// <summary>
        /// The refresh runs only when the binding context derives from BaseViewModel; any other
        /// context is ignored.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            var viewModel = (BindingContext as BaseViewModel);
            if (viewModel != null)
                await viewModel.RefreshPageIfNecessaryAsync();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // The logo height is 5% of the page height, clamped to 28–34. For example, a height of
            // 800 gives 40, which is clamped to 34, so the width is 5.16 × 34 = 175.44.
            double logoHeight = height * 0.05;
            int minLogoHeight = 28;
            int maxLogoHeight = 34;

            if (logoHeight < minLogoHeight)
                logoHeight = minLogoHeight;
            else if (logoHeight > maxLogoHeight)
                logoHeight = maxLogoHeight;

            double logoWidth = 5.16 * logoHeight;

            // Size requests are only set when the rendered height differs, so repeated layout
            // passes don't request the same size again.
            if (!logo.Height.Equals(logoHeight))
            {
                logo.WidthRequest = logoWidth;
                logo.HeightRequest = logoHeight;
            }

            double lblSubtitleTopMargin = HeaderBackground.Height * .292;
            logo.Margin = new Thickness(0, lblSubtitleTopMargin, 0, 0);
        }

        /// <summary>
        /// Returning true consumes the back press, so the user can't leave this page with the back
        /// button.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }

        #endregion
    }
}
