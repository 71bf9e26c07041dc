/*
 * Loads the XAML layout and binds it to the given view model, logging any load failure instead of
 * throwing.
 */
using lormevex.TalnoRen.Mobile.CustomRenderers;
using lormevex.TalnoRen.Mobile.ViewModels.Documents;
using lormevex.TalnoRen.Service.Interfaces;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DocumentsPage : SelectedTabPage
    {
        ILogger _logger;

        public DocumentsPage() => InitializeComponent();

        public DocumentsPage(DocumentsViewModel vm, ILogger logger)
        {
            try
            {
                // Set before InitializeComponent so the catch block can log a failure from it.
                _logger = logger;

                InitializeComponent();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, nameof(DocumentsPage), nameof(DocumentsPage));
            }

            // Runs even if loading failed, because the catch swallows the exception.
            NavigationPage.SetHasNavigationBar(this, true);

            BindingContext = vm;
        }
    }
}
