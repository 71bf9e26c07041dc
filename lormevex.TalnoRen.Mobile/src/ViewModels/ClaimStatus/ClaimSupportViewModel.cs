/*
 * Lets a user send a question about one claim, open the documents page, or start a phone call.
 * SelectedClaim must be set before SendCommand runs, because its Id and Number are sent with the
 * message. Sending first checks Message through EditorValidation, whose ErrorMessage the view can
 * show. The send and the documents load run on a worker thread while a busy indicator is shown.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using CommonServiceLocator;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.Pages;
using lormevex.TalnoRen.Mobile.Validation;
using lormevex.TalnoRen.Mobile.ViewModels.Documents;
using lormevex.TalnoRen.Service.Managers;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.ClaimStatus
{
    /// <summary>
    /// A question about one claim (mapped into SelectedClaim) sent to the claims team, with links
    /// to send documents or to call.
    /// </summary>
    public class ClaimSupportViewModel : BaseViewModel
    {
        private Claim _selectedClaim;
        private string _message;
        private ICommand _sendCommand;
        private ICommand _sendDocumentsCommand;
        private ICommand _callCommand;

        public ClaimSupportViewModel()
        {
            // This is the only rule, so an empty or blank message is the only failure, and it
            // shows this text.
            EditorValidation = new ValidationObject<string>();
            EditorValidation.Rules.Add(new StringIsNotNullOrWhitespaceRule
            {
                ValidationMessage = "Please enter a message"
            });
        }

        public Claim SelectedClaim
        {
            get => _selectedClaim;
            set => Set(() => SelectedClaim, ref _selectedClaim, value);
        }

        public string Message
        {
            get => _message;
            set => Set(() => Message, ref _message, value);
        }

        public ValidationObject<string> EditorValidation { get; set; }

        public ICommand SendCommand => _sendCommand ?? (_sendCommand = new Command(HandleSendCommand));

        private async void HandleSendCommand()
        {
            // A blank message stops here with EditorValidation's error set, before the busy
            // indicator is shown or anything is sent.
            if (!EditorValidation.Validate(Message))
            {
                return;
            }

            SetBusy(Strings.Sending);
            try
            {
                await Task.Run(() => ServiceLocator.Current.GetInstance<ContactUsManager>().SendClaimQuestion(Message, SelectedClaim.Id.ToString(), SelectedClaim.Number));
                // Message is cleared only after a successful send, so the text stays for a retry
                // when sending fails.
                Message = null;
                UserDialogs.Toast(Strings.ClaimEmailSent, Constants.ShortToastSeconds);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, nameof(ClaimSupportViewModel), nameof(HandleSendCommand));
                await UserDialogs.AlertAsync(Strings.DefaultError, Strings.Error);
            }

            // Reached both after a successful send and after a handled failure, so the busy
            // indicator is cleared either way.
            IsBusy = false;
        }

        /// <summary>
        /// Opens the Send Documents page, as the home page's card does.
        /// </summary>
        public ICommand SendDocumentsCommand => _sendDocumentsCommand ?? (_sendDocumentsCommand = new Command(HandleSendDocumentsCommand));

        private async void HandleSendDocumentsCommand()
        {
            SetBusy(Strings.Loading);
            // The view model is resolved and loaded on a worker thread, so navigation receives one
            // that is already initialized.
            var model = await Task.Run(async () =>
            {
                var vm = ServiceLocator.Current.GetInstance<DocumentsViewModel>();
                await vm.InitializeViewModel();
                return vm;
            });

            await NavService.NavigateAsync<DocumentsPage, DocumentsViewModel>(model, true);
            IsBusy = false;
        }

        /// <summary>
        /// The number to call is the command parameter.
        /// </summary>
        public ICommand CallCommand => _callCommand ?? (_callCommand = new Command(HandleCallCommand));

        private void HandleCallCommand(object obj)
        {
            try
            {
                // A null or non-string parameter gives the bare "tel:" URI, and any failure to
                // open it is only logged, with no message to the user.
                Device.OpenUri(new Uri("tel:" + (obj as string)));
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, nameof(ClaimSupportViewModel), nameof(HandleCallCommand));
            }
        }
    }
}
