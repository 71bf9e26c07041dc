/*
 * Shows a contact page bound to a ContactUsViewModel and offers a call command that turns a phone
 * number parameter into a tel: URI for the platform to open, logging any failure instead of
 * letting it escape.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Mobile.ViewModels.Contact;
using lormevex.TalnoRen.Service.Interfaces;
using Strings = lormevex.TalnoRen.Domain.Strings;

namespace lormevex.TalnoRen.Mobile.Pages.Contact
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactUsPage : ContentPage
    {
        private ILogger _logger;

        public ContactUsPage(ContactUsViewModel vm, ILogger logger)
        {
            _logger = logger;
            InitializeComponent();
            BindingContext = vm;
        }

        ICommand _callCommand;
        private bool _makeCallCommandCanExecute = true;

        public ICommand CallCommand
        {
            get
            {
                if (_callCommand == null)
                {
                    // Created on first read and then reused, so every binding shares one instance
                    // whose can-execute check reads the flag above.
                    _callCommand = new Command(HandleMakeCallCommand, MakeCallCommandCanExecute);
                }

                return _callCommand;
            }
        }

        private void HandleMakeCallCommand(object obj)
        {
            try
            {
                // A non-string parameter becomes null, so the URI is just "tel:".
                var number = obj as string;
                Device.OpenUri(new Uri($"tel:{number}"));
            }
            catch (Exception ex)
            {
                // Errors from building or opening the URI are logged with the page and method
                // names and then swallowed, so the page stays up.
                _logger.LogError(ex, "ContactUsPage", "HandleMakeCallCommand");
            }
        }

        private bool MakeCallCommandCanExecute(object arg)
        {
            return _makeCallCommandCanExecute;
        }
    }
}
