/*
 * Switches the current policy's reimbursement method to mail after the user confirms the mailing
 * address shown. The save command stays disabled until IsChecked is set. The save itself runs on a
 * worker thread, and navigation and the toast are marshaled back to the main thread.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using BraraRa.Models.Requests;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Managers;
using lormevex.TalnoRen.Service.Security;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.Payments
{
    public class UpdateCheckPaymentsViewModel : BaseViewModel
    {
        private BillingManager _billingManager;
        private PolicyManager _policyManager;
        private readonly ISecuredStorage _securedStorage;
        private readonly ILogger _logger;
        private string _errorMessage;
        private string _mailingAddress;
        private bool _isChecked;
        private ICommand _saveCommand;

        public UpdateCheckPaymentsViewModel(BillingManager billingManager, PolicyManager policyManager, ISecuredStorage securedStorage,
            ILogger logger)
        {
            _logger = logger;
            _billingManager = billingManager;
            _policyManager = policyManager;
            _securedStorage = securedStorage;
        }

        #region Properties
        public string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }
            set
            {
                Set(ref _errorMessage, value);
            }
        }

        public string MailingAddress
        {
            get
            {
                // Built on first read from PolicyManager.AddressInfo and cached afterwards: the
                // street on one line, then "City, State Zip", with no suite included.
                if (_mailingAddress == null)
                {
                    var individual = _policyManager.AddressInfo;
                    _mailingAddress = string.Format(individual.Street + Environment.NewLine + individual.City + ", " + individual.State + " " + individual.Zip);
                }
                return _mailingAddress;
            }
            set
            {
                // Assigned and announced without comparing it to the old value.
                _mailingAddress = value;
                RaisePropertyChanged(nameof(MailingAddress));
            }
        }

        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                // Each change also makes SaveCommand re-evaluate ButtonSaveCommandCanExecute, so
                // ticking or clearing the box enables or disables the button at once.
                _isChecked = value;
                RaisePropertyChanged(nameof(IsChecked));
                ((Command)SaveCommand).ChangeCanExecute();
            }
        }
        #endregion Properties

        #region Commands

        public ICommand SaveCommand
        {
            get
            {
                if (_saveCommand == null)
                    _saveCommand = new Command(HandleButtonSaveCommand, ButtonSaveCommandCanExecute);
                return _saveCommand;
            }
        }

        async void HandleButtonSaveCommand(object obj)
        {
            CanExecuteCommands = false;
            SetBusy("Saving...");
            try
            {
                await Task.Run(async () =>
                {
                    var model = new ReimbursementModel();
                    model.PolicyId = _securedStorage.GetCurrentPolicyId();
                    // This page only ever sends the mail option.
                    model.ReimbursementMethod = Constants.ReimbursementMethodOptions.Mail;

                    var response = await _billingManager.SaveReimbursementInformation(model);

                    // A false response sets the generic error and leaves the lambda early, with no
                    // navigation.
                    if (!response)
                    {
                        ErrorMessage = Strings.DefaultError;
                        IsBusy = false;
                        CanExecuteCommands = true;
                        return;
                    }
                    ErrorMessage = null;
                    // The lambda runs off the UI thread, so going back and the toast are queued on
                    // the main thread; this call does not wait for them.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await NavService.GoBack();
                        UserDialogs.Toast(Strings.ReimbursementMethodUpdated, Constants.ShortToastSeconds);
                    });
                });
            }
            catch (Exception ex)
            {
                ErrorMessage = Strings.DefaultError;
                _logger.LogError(ex, "UpdateCheckPaymentsViewModel", "HandleButtonSaveCommand");
            }
            // Runs after both outcomes and after a caught exception, so the controls come back
            // even while navigation is still queued.
            IsBusy = false;
            CanExecuteCommands = true;
        }

        private bool ButtonSaveCommandCanExecute(object arg)
        {
            // Both conditions must hold: no save is in progress, and the confirmation box is
            // ticked.
            return CanExecuteCommands && IsChecked;
        }
        #endregion Commands
    }
}
