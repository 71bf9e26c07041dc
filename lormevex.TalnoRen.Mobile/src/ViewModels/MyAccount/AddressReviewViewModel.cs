/*
 * Drives the screen that reviews how an address change alters the premium. Assigning
 * ChangeAddressResponse fills the prior total, new total, first bill and a Monthly or Annual
 * label, and the user must tick the agreement box before saving. SaveCommand validates IsChecked,
 * has AccountManager confirm the change on a background task, then unwinds to MyAccountPage and
 * shows a toast, or shows the default error. CallCommand opens the dialer with the number passed
 * as its parameter.
 */
using Acr.UserDialogs;
using CommonServiceLocator;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.Pages;
using lormevex.TalnoRen.Mobile.Validation;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Managers;
using lormevex.TalnoRen.Service.Security;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using BraraRa.Models.Responses;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.MyAccount
{
    public class AddressReviewViewModel : BaseViewModel
    {

        private AccountManager _accountManager;
        ILogger _logger;
        decimal mothlyPaymentAmount;

      

        string _errorMessage;
        decimal newMothlyPaymentAmount;
        decimal dueAmount;
        bool _isChecked;
        ChangeAddressResponse _changeAddressResponse;
        string _modality;
        public  decimal MothlyPaymentAmount
        {
            get { return mothlyPaymentAmount; }
            set
            {
                mothlyPaymentAmount = value;
                RaisePropertyChanged(() => MothlyPaymentAmount);
            }
        }
        public  string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }
            set
            {
                Set(() => ErrorMessage, ref _errorMessage, value);
            }
        }
        public  decimal NewMothlyPaymentAmount
        {
            get { return newMothlyPaymentAmount; }
            set
            {
                newMothlyPaymentAmount = value;
                RaisePropertyChanged(() => NewMothlyPaymentAmount);
            }
        }
        public  decimal DueAmount
        {
            get { return dueAmount; }
            set
            {
                dueAmount = value;
                RaisePropertyChanged(() => DueAmount);
            }
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                RaisePropertyChanged(() => IsChecked);
            }
        }

        public ChangeAddressResponse ChangeAddressResponse
        {
            get
            {
                return _changeAddressResponse;
            }
            set
            {
                // A null assignment is ignored, so the previous response and the amounts taken
                // from it stay in place.
                if (value != null)
                {
                    _changeAddressResponse = value;
                    RaisePropertyChanged(() => ChangeAddressResponse);
                    // These three writes go straight to the backing fields, so they raise no
                    // change notification for MothlyPaymentAmount, NewMothlyPaymentAmount or
                    // DueAmount; only ChangeAddressResponse and Modality announce a change here.
                    mothlyPaymentAmount = _changeAddressResponse.PriorInsuranceTotal;
                    newMothlyPaymentAmount = _changeAddressResponse.InsuranceTotal;
                    dueAmount = _changeAddressResponse.InsuranceFirstBill;
                    // The match ignores case: "Month" or "MONTH" gives "Monthly", and any other
                    // value, such as "year", gives "Annual".
                    Modality = _changeAddressResponse.Modality.Equals("month", StringComparison.CurrentCultureIgnoreCase) ? "Monthly" : "Annual";
                }
            }
        }

        public string Modality
        {
            get
            {
                return _modality;
            }
            set
            {
                Set(() => Modality, ref _modality, value);
            }
        }

        public ValidationObject<bool> IsCheckedValidationObject { get; set; }

        /// <summary>
        /// Called from the constructor, so IsCheckedValidationObject exists before Validate or any
        /// binding reads it.
        /// </summary>
        void CreateValidations()
        {
            IsCheckedValidationObject = new ValidationObject<bool>();
            IsCheckedValidationObject.Rules.Add(new IsNotNullOrDefault<bool> { ValidationMessage = "You must agree to the new payment amount to continue." });
        }

        /// <summary>
        /// Passes the current IsChecked value to the validation object and returns its verdict;
        /// ErrorMessage is not touched here.
        /// </summary>
        bool Validate()
        {
            return IsCheckedValidationObject.Validate(IsChecked);
        }
        

        ICommand _saveCommand;
        ICommand _callCommand;

        public AddressReviewViewModel() : base()
        {
            _logger = ServiceLocator.Current.GetInstance<ILogger>();
            _accountManager = ServiceLocator.Current.GetInstance<AccountManager>();
            CreateValidations();

        }

        public ICommand SaveCommand
        {
            get
            {
                if (_saveCommand == null)
                {
                    _saveCommand = new Command(HandleButtonSaveCommand, ButtonSaveCommandCanExecute);
                }

                return _saveCommand;
            }
        }

        private async void HandleButtonSaveCommand(object obj)
        {
            // Commands stay disabled and busy is set for the whole save. Every path below,
            // including a failed validation and a caught exception, ends with CanExecuteCommands
            // back to true and IsBusy cleared.
            CanExecuteCommands = false;
            SetBusy("Updating...");
            try
            {
                if (Validate())
                {
                    ErrorMessage = null;

                    // The confirmation runs on a thread-pool task so the awaited call does not
                    // hold the UI thread.
                    bool result = await Task.Run(async () =>
                    {
                        return await _accountManager.ConfirmAddressChange();
                    });

                    if (result)
                    {
                        await NavService.UnstackToType(typeof(MyAccountPage));
                    }
                    else
                    {
                        // The failure path clears the busy state itself and returns early, so
                        // neither navigation nor the success toast happens.
                        CanExecuteCommands = true;
                        IsBusy = false;
                        ErrorMessage = Strings.DefaultError;
                        return;
                    }

                    UserDialogs.Toast(Strings.AddressUpdated, Constants.ShortToastSeconds);
                }
            }
            catch (Exception ex)
            {
                // An exception from validation, confirmation or navigation ends up here; the user
                // sees the default error and the exception is logged with class and method names.
                ErrorMessage = Strings.DefaultError;
                _logger.LogError(ex, nameof(AddressReviewViewModel), nameof(HandleButtonSaveCommand));
            }
            CanExecuteCommands = true;
            IsBusy = false;
        }

        /// <summary>
        /// Reads _buttonSaveCommandCanExecute, which starts true and is assigned nowhere else in
        /// this class.
        /// </summary>
        bool ButtonSaveCommandCanExecute(object arg) => _buttonSaveCommandCanExecute;

        private bool _buttonSaveCommandCanExecute = true;

        public ICommand CallCommand
        {
            get
            {
                if (_callCommand == null)
                {
                    _callCommand = new Command(HandleMakeCallCommand, MakeCallCommandCanExecute);
                }

                return _callCommand;
            }
        }

        private void HandleMakeCallCommand(object obj)
        {
            try
            {
                // A parameter that is not a string becomes null, and the URI is then built from
                // "tel:" alone. Any failure to build or open the URI is logged and otherwise
                // ignored.
                string phoneNumber = obj as string;
                Device.OpenUri(new Uri("tel:" + phoneNumber));
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, nameof(AddressReviewViewModel), nameof(HandleMakeCallCommand));
            }
        }

        bool MakeCallCommandCanExecute(object arg) => _makeCallCommandCanExecute;

        private bool _makeCallCommandCanExecute = true;

    }
}
