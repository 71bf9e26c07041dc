/*
 * Code-behind for a Xamarin.Forms page that builds its compiled XAML layout, shows the navigation
 * bar and binds the supplied view model.
 */
using System;
using lormevex.TalnoRen.Mobile.ViewModels.Documents;
using lormevex.TalnoRen.Service.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UploadPolicyDocumentPage : ContentPage
    {
        readonly ILogger _logger;

        public UploadPolicyDocumentPage()
        {
            InitializeComponent();
        }

        public UploadPolicyDocumentPage(UploadPolicyDocumentViewModel vm, ILogger logger)
        {
            try
            {
                // Set before InitializeComponent so the catch block can log a layout failure.
                _logger = logger;
                InitializeComponent();
            }
            catch (Exception e)
            {
                _logger.LogError(e, nameof(UploadPolicyDocumentPage), nameof(UploadPolicyDocumentPage));
            }

            // Runs even after a caught layout failure.
            NavigationPage.SetHasNavigationBar(this, true);
            BindingContext = vm;
        }
    }
}
