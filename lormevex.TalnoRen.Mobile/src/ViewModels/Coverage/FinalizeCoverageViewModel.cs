/*
 * Builds the final step of a change-coverage flow: it loads the finalize quote and billing
 * details, formats the totals as display strings, and sends the purchase. InitializeViewModel
 * fetches the finalize data, the billing response and the profile pets. It then fills the pet
 * list, the formatted amounts, the first-bill rows and the masked payment fields. RefreshViewModel
 * simply runs it again. Each command handler shares the base class's CanExecuteCommands flag and
 * busy state, so only one navigation or purchase runs at a time. Every handler releases the flag
 * once its work ends.
 */
using System;
using System.Threading.Tasks;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Service.Managers;
using Xamarin.Forms;
using lormevex.TalnoRen.Domain.Models;
using System.Collections.ObjectModel;
using System.Linq;
using Plugin.DeviceInfo;
using lormevex.TalnoRen.Mobile.Validation.Interfaces;
using lormevex.TalnoRen.Mobile.Validation;
using lormevex.TalnoRen.Domain.Helpers;
using BraraRa.Models.ChangeCoverage;
using System.Collections.Generic;
using lormevex.TalnoRen.Mobile.Pages;
using lormevex.TalnoRen.Mobile.Pages.Coverage;
using lormevex.TalnoRen.Mobile.ViewModels.Payments;
using lormevex.TalnoRen.Mobile.Pages.Web;
using lormevex.TalnoRen.Mobile.ViewModels.Web;
using lormevex.TalnoRen.Service;
using CommonServiceLocator;
using Acr.UserDialogs;
using System.Globalization;
using FFImageLoading;
using BraraRa.Models.Responses;
using System.Windows.Input;

namespace lormevex.TalnoRen.Mobile.ViewModels.Coverage
{
    /// <summary>
    /// Holds display state for the finalize screen. Money values are kept as preformatted strings,
    /// so the view binds text and never formats numbers itself.
    /// </summary>
    public class FinalizeCoverageViewModel : ChangeCoverageBaseViewModel
    {
        private readonly PetsManager _petsManager;
        private readonly BillingManager _billingManager;
        /// <summary>
        /// Set by InitializeViewModel before PopulateBillingFields reads it, so that method must
        /// not run before initialization.
        /// </summary>
        private BillingResponse _billingResponse;
        private readonly PolicyManager _policyManager;

        /// <summary>
        /// Created empty in the constructor, so a binding that reads PetList before
        /// InitializeViewModel finishes sees an empty list rather than null.
        /// </summary>
        private ObservableCollection<MyPet> _petList;

        public FinalizeCoverageViewModel(BillingManager billingManager, PetsManager petsManager, PolicyManager policyManager) : base()
        {
            _petList = new ObservableCollection<MyPet>();
            _billingManager = billingManager;
            _petsManager = petsManager;
            _policyManager = policyManager;
        }

        /// <summary>
        /// Safe to call again, and RefreshViewModel and the purchase reload both do so; every bound
        /// value is recomputed from fresh server data. The order matters: the billing response must
        /// arrive before PopulateBillingFields. The profile pets must be fetched before the loop
        /// that copies their images.
        /// </summary>
        public async Task InitializeViewModel()
        {
            // Runs first so that the validation objects exist before any purchase tap calls
            // Validate. Running it again replaces them, which drops any earlier validation
            // results.
            CreateValidations();
            // Reset because the loop below can only turn it on; without this, a refresh would keep
            // a true value from an earlier load.
            CoverageReduced = false;
            GetFinalizeDataResponse response = await ChangeCoverageManager.GetFinalizeData();
            _billingResponse = await _billingManager.GetBillingResponse();
            // Picks bank or card fields from _billingResponse, which was assigned on the line
            // above.
            PopulateBillingFields();
            var petsInPetProfile = await _petsManager.GetBasicMyPets(false);
            var hideWellness = _policyManager.HideWellness;
            var pets = new List<MyPet>();
            foreach (var p in response.PetParentData.Pets)
            {
                var pet = p.MapChangeCoveragePetSummaryToMyPet();
                // Matches the quote's pet to the profile pet by Id only to borrow its image; a pet
                // missing from the profile, such as a newly added one, falls through to the
                // species default.
                var petFromProfile = petsInPetProfile.FirstOrDefault(a =>
                {
                    return a.Id == pet.Id;
                });
                if (petFromProfile != null)
                {
                    pet.ImageResource = petFromProfile.ImageResource;
                }
                else
                {
                    pet.ImageResource = _petsManager.GetDefaultPetImage((int?)pet.Species);
                }
                // Coverage counts as reduced only for an existing pet whose insurance changed. New
                // pets never set it, and one matching pet is enough to set it.
                if (!p.IsNewPet && p.InsuranceChanged)
                {
                    CoverageReduced = true;
                }
                // Every pet gets the same policy-level flag. The view-model's own HideWellness is
                // set differently at the end, from the profile pets.
                pet.HideWellness = hideWellness;
                pets.Add(pet);
            }

            // Used only for InsuranceFirstBill. Negative pattern 1 puts the minus sign before the
            // symbol, so -12.5 formats as "-$12.50". That amount is negative when it is a credit.
            CultureInfo myCom = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
            myCom.NumberFormat.CurrencyNegativePattern = 1;

            PetList = new ObservableCollection<MyPet>(pets);
            // These amounts use "C" with the current culture, unlike InsuranceFirstBill below.
            TotalInsurance = response.PetParentData.PolicyData.TotalUndiscountedInsurancePremium.ToString("C");
            TotalWellness = response.PetParentData.PolicyData.TotalPreventativeAmount.ToString("C");
            // The minus sign is added by hand. A TotalDiscounts of 5 shows as "-$5.00" under
            // en-US.
            DiscountSavings = "-" + response.PetParentData.PolicyData.TotalDiscounts.ToString("C");
            MonthlyCoverageForAllPets = response.PetParentData.PolicyData.TotalBilledAmount.ToString("C");
            InsuranceFirstBill = string.Format( myCom, "{0:C}", response.PetParentData.PolicyData.InsuranceFirstBill);
            WellnessFirstBill = response.PetParentData.PolicyData.WellnessFirstBill.ToString("C");
            TotalFirstBill = response.PetParentData.PolicyData.TotalFirstBill.ToString("C");
            // Any value other than "month", including null or "year", in any letter case, shows
            // "Per Year".
            ModalityShort = string.Equals(response.PetParentData.PolicyData.ModalityShort, "month", StringComparison.CurrentCultureIgnoreCase) ? "Per Month" : "Per Year";
            Modality = response.PetParentData.PolicyData.Modality;
            if (!string.IsNullOrWhiteSpace(Modality))
            {
                // Upper-cases only the first character, so "monthly" becomes "Monthly"; an empty
                // or whitespace value is left as it is.
                Modality = Modality[0].ToString().ToUpper() + Modality.Substring(1);
            }
            // The endorsement date goes through ConvertToZalrivioDateTime and is then printed as
            // MM/dd/yy. For example, a 5 March 2024 date gives "03/05/24" in the format string.
            TotalPerModality = string.Format(Strings.TotalModalityPremiumFormat, Modality,  response.PetParentData.PolicyData.EndorsementDate.ConvertToZalrivioDateTime().ToString("MM/dd/yy"));
            // When the fee is zero or less, BillingFee is not assigned at all, so it keeps
            // whatever it already held (null on a first load).
            if (response.PetParentData.PolicyData.InstallmentFee > 0)
            {
                BillingFee = response.PetParentData.PolicyData.InstallmentFee.ToString("C");
            }
            // Sets the first-bill row flags, titles and ShowTotalFirstBill from the raw numeric
            // amounts, not from the formatted strings above.
            PopulateFirstBillInformation(response.PetParentData.PolicyData);
            IsCheckingAccountEditBtnVisible = true;
            IsCreditCardEditBtnVisible = true;
            // True when any profile pet hides wellness; false for an empty profile list.
            HideWellness = petsInPetProfile.Any(pd => pd.HideWellness);
        }

        /// <summary>
        /// Replaced with a new collection on each load rather than edited in place, so the setter's
        /// change notification tells the view to rebind.
        /// </summary>
        public ObservableCollection<MyPet> PetList
        {
            get => _petList;
            set => Set(nameof(PetList), ref _petList, value);
        }
        private bool _isPaymentBank;
        public bool IsPaymentBank
        {
            get => _isPaymentBank;
            set => Set(nameof(IsPaymentBank), ref _isPaymentBank, value);
        }

        private string _billingFee;
        public string BillingFee
        {
            get => _billingFee;
            set => Set(nameof(BillingFee), ref _billingFee, value);
        }

        private string _modality;
        public string Modality
        {
            get => _modality;
            set => Set(nameof(Modality), ref _modality, value);
        }

        private string _modalityShort;
        public string ModalityShort
        {
            get => _modalityShort;
            set => Set(nameof(ModalityShort), ref _modalityShort, value);
        }

        private string _totalPerModality;
        public string TotalPerModality
        {
            get => _totalPerModality;
            set => Set(nameof(TotalPerModality), ref _totalPerModality, value);
        }

        private bool _isNewCoverage;
        public bool IsNewCoverage
        {
            get => _isNewCoverage;
            set => Set(nameof(IsNewCoverage), ref _isNewCoverage, value);
        }

        /// <summary>
        /// Fixed at 3 because this screen is the third of the three stages named by the titles
        /// below.
        /// </summary>
        public int CurrentNumber => 3;
        public string Stage1Title => Strings.Select;
        public string Stage2Title => Strings.Review;
        public string Stage3Title => Strings.Finalize;

        public string _errorMessage;
        public string ErrorMessage
        {
            get => _errorMessage;
            set => Set(nameof(ErrorMessage), ref _errorMessage, value);
        }

        /// <summary>
        /// A new FormattedString is built on every read. Each style is looked up by key in the
        /// application resources, so those keys must be present when the property is first bound.
        /// </summary>
        public FormattedString TermsConditions => new FormattedString
        {
            Spans = {
                    new Span {
                         // The eight spans alternate between plain text and three highlighted link
                         // phrases (parts 3, 5 and 7). HandleTapCommand compares its parameter
                         // against those same three strings.
                         Text=Strings.TermsAndConditions1,
                         Style = (Style)Xamarin.Forms.Application.Current.Resources["verySmallRegularDarkTitle"]
                     },
                     new Span {
                         Text=Strings.TermsAndConditions2,
                         Style = (Style)Xamarin.Forms.Application.Current.Resources["verySmallRegularDarkTitle"]
                     },
                     new Span {
                         Text=Strings.TermsAndConditions3 + " ",
                         TextColor=Color.FromHex("#812a8f"),
                         Style = (Style)Xamarin.Forms.Application.Current.Resources["verySmallMediumDarkTitle"]
                     },
                     new Span {
                         Text=Strings.TermsAndConditions4 + " ",
                         Style = (Style)Xamarin.Forms.Application.Current.Resources["verySmallRegularDarkTitle"]
                     },
                     new Span {
                         Text=Strings.TermsAndConditions5 + " ",
                         TextColor=Color.FromHex("#812a8f"),
                         Style = (Style)Xamarin.Forms.Application.Current.Resources["verySmallMediumDarkTitle"]
                     },
                     new Span {
                         Text=Strings.TermsAndConditions6 + " ",
                         Style = (Style)Xamarin.Forms.Application.Current.Resources["verySmallRegularDarkTitle"]
                     },
                     new Span {
                         Text=Strings.TermsAndConditions7 + " ",
                         TextColor=Color.FromHex("#812a8f"),
                         Style = (Style)Xamarin.Forms.Application.Current.Resources["verySmallMediumDarkTitle"]
                     },
                     new Span {
                         Text=Strings.TermsAndConditions8,
                         Style = (Style)Xamarin.Forms.Application.Current.Resources["verySmallRegularDarkTitle"]
                     }
                }
        };


        /// <summary>
        /// True only when the insurance first bill is negative, meaning the change gives money back
        /// today; set in PopulateFirstBillInformation.
        /// </summary>
        private bool _insuranceFirstBillIsCredit;
        public bool InsuranceFirstBillIsCredit
        {
            get => _insuranceFirstBillIsCredit;
            set => Set(nameof(InsuranceFirstBillIsCredit), ref _insuranceFirstBillIsCredit, value);
        }


        private string _insuranceFirstBillTitle;

        public string InsuranceFirstBillTitle
        {
            get => _insuranceFirstBillTitle;
            set => Set(nameof(InsuranceFirstBillTitle), ref _insuranceFirstBillTitle, value);
        }

        private string _wellnessFirstBillTitle;

        public string WellnessFirstBillTitle
        {
            get => _wellnessFirstBillTitle;
            set => Set(nameof(WellnessFirstBillTitle), ref _wellnessFirstBillTitle, value);
        }

        public string ViewTitle => Strings.FinalizeChanges;

        private string _insuranceFirstBill;

        public string InsuranceFirstBill
        {
            get => _insuranceFirstBill;
            set => Set(nameof(InsuranceFirstBill), ref _insuranceFirstBill, value);
        }

        private string _wellnessFirstBill;

        public string WellnessFirstBill
        {
            get => _wellnessFirstBill;
            set => Set(nameof(WellnessFirstBill), ref _wellnessFirstBill, value);
        }

        private string _todaysCredit;
        public string TodaysCredit
        {
            get => _todaysCredit;
            set => Set(nameof(TodaysCredit), ref _todaysCredit, value);
        }

        private string _discountSavings;
        public string DiscountSavings
        {
            get => _discountSavings;
            set => Set(nameof(DiscountSavings), ref _discountSavings, value);
        }

        /// <summary>
        /// False when the insurance first bill is exactly zero, which hides that row.
        /// </summary>
        private bool _insuranceFirstBillPresent;

        public bool InsuranceFirstBillPresent
        {
            get => _insuranceFirstBillPresent;
            set => Set(nameof(InsuranceFirstBillPresent), ref _insuranceFirstBillPresent, value);
        }

        private bool _wellnessFirstBillPresent;

        public bool WellnessFirstBillPresent
        {
            get => _wellnessFirstBillPresent;
            set => Set(nameof(WellnessFirstBillPresent), ref _wellnessFirstBillPresent, value);
        }

        private string _frequency;

        public string Frequency
        {
            get => _frequency;
            set => Set(nameof(Frequency), ref _frequency, value);
        }

        private string _method;

        public string Method
        {
            get => _method;
            set => Set(nameof(Method), ref _method, value);
        }

        private DateTime _scheduled;

        public DateTime Scheduled
        {
            get => _scheduled;
            set => Set(nameof(Scheduled), ref _scheduled, value);
        }

        private IList<MyPet> _myPets;
        public IList<MyPet> MyPets
        {
            get => _myPets;
            set => Set(nameof(MyPets), ref _myPets, value);
        }



        /// <summary>
        /// A plain auto-property with no change notification, unlike its neighbours; a view sees
        /// only the value present when it reads it.
        /// </summary>
        public string MonthlyCoverageForAllPets { get; set; }

        private string _totalFirstBill;
        public string TotalFirstBill
        {
            get => _totalFirstBill;
            set => Set(nameof(TotalFirstBill), ref _totalFirstBill, value);
        }

        private bool _showTotalFirstBill;
        public bool ShowTotalFirstBill
        {
            get => _showTotalFirstBill;
            set => Set(nameof(ShowTotalFirstBill), ref _showTotalFirstBill, value);
        }

        private string _totalWellness;
        public string TotalWellness
        {
            get => _totalWellness;
            set => Set(nameof(TotalWellness), ref _totalWellness, value);
        }

        private string _totalInsurance;
        public string TotalInsurance
        {
            get => _totalInsurance;
            set => Set(nameof(TotalInsurance), ref _totalInsurance, value);
        }


        private bool _acknowledgementsAgreed;
        public bool AcknowledgementsAgreed
        {
            get => _acknowledgementsAgreed;
            set => Set(nameof(AcknowledgementsAgreed), ref _acknowledgementsAgreed, value);
        }

        /// <summary>
        /// True when at least one existing pet's insurance changed, as computed in
        /// InitializeViewModel.
        /// </summary>
        private bool _coverageReduced;
        public bool CoverageReduced
        {
            get => _coverageReduced;
            set => Set(nameof(CoverageReduced), ref _coverageReduced, value);
        }

        private bool _isCheckingAccountEditBtnVisible;
        /// <summary>
        /// Raises PropertyChanged on every assignment, without the equality check that Set may
        /// apply. InitializeViewModel sets it to true on each load.
        /// </summary>
        public bool IsCheckingAccountEditBtnVisible
        {
            get { return _isCheckingAccountEditBtnVisible; }
            set
            {
                _isCheckingAccountEditBtnVisible = value;
                RaisePropertyChanged(nameof(IsCheckingAccountEditBtnVisible));
            }
        }

        private bool _editCheckingCommandCanExecute = true;
        private ICommand _editCheckingAccountCommand;
        public ICommand EditCheckingAccountCommand
        {
            get
            {
                // Created once on first read, then reused. Its can-execute check reads the shared
                // CanExecuteCommands flag.
                return _editCheckingAccountCommand ?? (_editCheckingAccountCommand = new Command(HandleEditCheckingCommand, EditCheckingCommandCanExecute));
            }
        }
        /// <summary>
        /// The flag is checked again inside the handler because a tap can still arrive while
        /// another command holds it. The view model is resolved off the UI thread and marked for
        /// billing before the page opens.
        /// </summary>
        async void HandleEditCheckingCommand(object obj)
        {
            if (!CanExecuteCommands)
            {
                return;
            }
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);
            try
            {
                var model = await Task.Run<UpdateBankDetailsViewModel>(() =>
                {
                    var model = ServiceLocator.Current.GetInstance<UpdateBankDetailsViewModel>();
                    model.IsBilling = true;
                    model.Title = "Update Billing Method";
                    return model;
                });
                await NavService.NavigateAsync<UpdateBankDetailsPage, UpdateBankDetailsViewModel>(model, true);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "FinalizeCoverageViewModel", "HandleEditCheckingCommand");
                ErrorMessage = Strings.DefaultError;
            }
            // Reached after success or after a caught failure, because the catch takes every
            // exception; busy state and the command gate are always released here.
            IsBusy = false;
            CanExecuteCommands = true;
        }
        /// <summary>
        /// Shares the single CanExecuteCommands flag, so any running command blocks this one too.
        /// </summary>
        bool EditCheckingCommandCanExecute(object arg)
        {
            return CanExecuteCommands;
        }

        //bank stuff
        private string _accountNumber;

        public string AccountNumber
        {
            get { return _accountNumber; }
            set { Set(nameof(AccountNumber), ref _accountNumber, value); }
        }

        private string _expirationDate;

        public string ExpirationDate
        {
            get { return _expirationDate; }
            set { Set(nameof(ExpirationDate), ref _expirationDate, value); }
        }

        private string _routingNumber;

        public string RoutingNumber
        {
            get { return _routingNumber; }
            set { Set(nameof(RoutingNumber), ref _routingNumber, value); }
        }

        private bool _hideWellness;
        public bool HideWellness
        {
            get => _hideWellness;
            set => Set(nameof(HideWellness), ref _hideWellness, value);
        }

        //validations
        public ValidationObject<string> RoutingNumberValidation { get; set; }
        public ValidationObject<string> AccountNumberValidation { get; set; }
        public ValidationObject<bool> AcknowledgementsAgreedValidation { get; set; }

        /// <summary>
        /// Builds fresh validation objects and their rules. Only AcknowledgementsAgreedValidation
        /// is checked by Validate; the bank and card validators are created but not run on this
        /// screen.
        /// </summary>
        private void CreateValidations()
        {
            this.RoutingNumberValidation = new ValidationObject<string>();
            this.AccountNumberValidation = new ValidationObject<string>();

            this.RoutingNumberValidation.Rules.Add(new IsRoutingNumberValid { ValidationMessage = "Please enter your 9 digit Routing Number." });
            this.AccountNumberValidation.Rules.Add(new IsAccountNumberValid { ValidationMessage = "Please enter your Account Number." });

            //cc
            this.FormattedCardNumberValidation = new ValidationObject<string>();
            this.ExpiryMonthIdValidation = new ValidationObject<int>();
            this.ExpiryYearIdValidation = new ValidationObject<int>();
           
            this.FormattedCardNumberValidation.Rules.Add(new StringIsNotNullOrWhitespaceRule { ValidationMessage = "Please enter your Card Number." });

            // confirm
            this.AcknowledgementsAgreedValidation = new ValidationObject<bool>();
            // IsNotNullOrDefault on a bool fails for false, the default value, so the user must
            // tick the agreement before purchasing.
            this.AcknowledgementsAgreedValidation.Rules.Add(new IsNotNullOrDefault<bool> { ValidationMessage = "You must agree to coverage changes before moving forward." });
        }
        /// <summary>
        /// Checks only the acknowledgement. A false result blocks the purchase, and the message
        /// appears through the validation object rather than ErrorMessage.
        /// </summary>
        private bool Validate()
        {
            var validEmail = true;
            validEmail = AcknowledgementsAgreedValidation.Validate(AcknowledgementsAgreed) && validEmail;
            return validEmail;
        }

        public ValidationObject<string> FormattedCardNumberValidation { get; set; }
        private string _formattedCardNumber;
        public string FormattedCardNumber
        {
            get { return _formattedCardNumber; }
            set { Set(nameof(FormattedCardNumber), ref _formattedCardNumber, value); }
        }

        public ValidationObject<int> ExpiryMonthIdValidation { get; set; }
        private int _expiryMonthIdx;
        public int ExpiryMonthIdx
        {
            get => _expiryMonthIdx;
            set => Set(nameof(ExpiryMonthIdx), ref _expiryMonthIdx, value);
        }

        public ValidationObject<int> ExpiryYearIdValidation { get; set; }
        private int _expiryYearIdx;
        public int ExpiryYearIdx
        {
            get => _expiryYearIdx;
            set => Set(nameof(ExpiryYearIdx), ref _expiryYearIdx, value);
        }


        /// <summary>
        /// Built lazily on first read and cached after that.
        /// </summary>
        public List<string> Months
        {
            get
            {
                if (this._months == null)
                {
                    this._months = new List<string>();
                    // new DateTime() is 1 January of year 1, so adding 0 to 11 months yields the
                    // month names January to December in order, formatted in the current culture.
                    var now = new DateTime();
                    for (int i = 0; i < 12; i++)
                    {
                        this._months.Add(now.AddMonths(i).ToString("MMMM"));
                    }
                }
                return this._months;
            }
            set => Set(nameof(Months), ref _months, value);
        }

        /// <summary>
        /// Lists ten years as strings, starting with the current year; for example, 2025 gives
        /// "2025" to "2034". It is built once and then cached.
        /// </summary>
        public List<string> Years
        {
            get
            {
                if (this._years == null)
                {
                    this._years = new List<string>();
                    var year = DateTime.Now.Year;
                    while (year < DateTime.Now.Year + 10)
                    {
                        this._years.Add(year.ToString());
                        year++;
                    }
                }
                return this._years;
            }
            set => Set(nameof(Years), ref _years, value);
        }


        private List<string> _months;
        private List<string> _years;

        private bool _isCreditCardEditBtnVisible;
        public bool IsCreditCardEditBtnVisible
        {
            get { return _isCreditCardEditBtnVisible; }
            set
            {
                _isCreditCardEditBtnVisible = value;
                RaisePropertyChanged(nameof(IsCreditCardEditBtnVisible));
            }
        }

        private bool _editCreditCardCanExecute = true;
        private ICommand _editCreditCardCommand;
        public ICommand EditCreditCardCommand
        {
            get
            {
                return _editCreditCardCommand ?? (_editCreditCardCommand = new Command(HandleEditCreditCardCommand, EditCreditCardCanExecute));
            }
        }
        /// <summary>
        /// Unlike the bank edit path, the billing view model is fully initialized in the background
        /// before navigation, so the page opens with its data already loaded. Failures are logged
        /// and shown as the default error message.
        /// </summary>
        async void HandleEditCreditCardCommand(object obj)
        {
            if (!CanExecuteCommands)
            {
                return;
            }
            CanExecuteCommands = false;
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);
            try
            {
                var model = await Task.Run<UpdateBillingViewModel>(async () =>
                {
                    var model = ServiceLocator.Current.GetInstance<UpdateBillingViewModel>();
                    await model.InitializeViewModel();
                    return model;
                });
                await this.NavService.NavigateAsync<UpdateBillingPage, UpdateBillingViewModel>(model, true);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "FinalizeCoverageViewModel", "HandleEditCreditCardCommand");
                ErrorMessage = Strings.DefaultError;
            }
            IsBusy = false;
            CanExecuteCommands = true;
        }


        /// <summary>
        /// A refresh runs the whole initialization, so it refetches every server value and rebuilds
        /// the validators.
        /// </summary>
        protected async override Task RefreshViewModel()
        {
            await InitializeViewModel();
        }


        bool EditCreditCardCanExecute(object arg)
        {
            return CanExecuteCommands;
        }



        private ICommand _tapCommand;
        public ICommand TapCommand
        {
            get
            {
                return _tapCommand ?? (_tapCommand = new Command(HandleTapCommand, TapCanExecute));
            }
        }

        private bool _tapCanExecute = true;
        /// <summary>
        /// The parameter is compared by exact, case-sensitive string equality with localized
        /// strings. A value that matches none of them does nothing except set and clear the busy
        /// state. This handler has no try/catch, so the final reset runs only when navigation
        /// succeeds.
        /// </summary>
        async void HandleTapCommand(object obj)
        {
            if (!CanExecuteCommands)
            {
                return;
            }
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);
            var str = obj as string;
            // Back returns to the review step, while save-for-later jumps to the navigation root
            // and keeps the current choices.
            if (string.Equals(str, Strings.BackToReviewCoverage))
            {
                await NavService.GoBack();
            }
            else if (string.Equals(str, Strings.SaveForLater))
            {
                await NavService.GotoRootAsync();
            }
            else if (string.Equals(str, Strings.TermsAndConditions3))
            {
                // Each link builds a web view model off the UI thread, sets its address and title,
                // and marks it busy so the page starts with a loading state; the three branches
                // differ only in address and title.
                var model = await Task.Run<WebViewViewModel>(() =>
                {
                    var model = ServiceLocator.Current.GetInstance<WebViewViewModel>();
                    model.SetBusy(Strings.Loading);
                    model.Uri = "https://www.petcover.example/privacy-policy";
                    model.PageTitle = Strings.TermsAndConditions3;
                    model.IsBusy = true;
                    return model;
                });
                await NavService.NavigateAsync<WebViewPage, WebViewViewModel>(model, true);
            }
            else if (string.Equals(str, Strings.TermsAndConditions5))
            {

                var model = await Task.Run<WebViewViewModel>(() =>
                {
                    var model = ServiceLocator.Current.GetInstance<WebViewViewModel>();
                    model.SetBusy(Strings.Loading);
                    model.Uri = "https://www.petcover.example/quote-terms-and-conditions";
                    model.PageTitle = Strings.TermsAndConditions5;
                    model.IsBusy = true;
                    return model;
                });
                await NavService.NavigateAsync<WebViewPage, WebViewViewModel>(model, true);
            }
            else if (string.Equals(str, Strings.TermsAndConditions7))
            {

                var model = await Task.Run<WebViewViewModel>(() =>
                {
                    var model = ServiceLocator.Current.GetInstance<WebViewViewModel>();
                    model.SetBusy(Strings.Loading);
                    model.Uri = "https://www.petcover.example/payment-terms";
                    model.PageTitle = Strings.TermsAndConditions7;
                    model.IsBusy = true;
                    return model;
                });
                await NavService.NavigateAsync<WebViewPage, WebViewViewModel>(model, true);
            }
            // The gate is released only here, after whichever branch ran.
            IsBusy = false;
            CanExecuteCommands = true;
        }
        bool TapCanExecute(object arg)
        {
            return CanExecuteCommands;
        }

        private ICommand _purchaseCommand;
        public ICommand PurchaseCommand
        {
            get
            {
                return _purchaseCommand ?? (_purchaseCommand = new Command(HandleButtonPurchaseCommand, ButtonPurchaseCommandCanExecute));
            }
        }

        /// <summary>
        /// Flow: validate the acknowledgement, then check the session, purchase, and store the new
        /// policy id. After that, a confirmation model is built and the stack is replaced with the
        /// confirmation page. Every path that stops early returns null from the background task,
        /// and that null skips navigation.
        /// </summary>
        async void HandleButtonPurchaseCommand(object obj)
        {
            if (!CanExecuteCommands)
            {
                return;
            }
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);
            try
            {
                // Cleared first, so that an error left from an earlier attempt does not linger
                // once a retry succeeds or stops quietly.
                ErrorMessage = "";

                if (Validate())
                {
                    // Captured by the background lambda and read after the await. Reloads and
                    // error text are then applied on the calling context, not inside Task.Run.
                    var reloadNeeded = false;
                    string paymentError = null;
                    var model = await Task.Run<CoverageConfirmationViewModel>(async () =>
                    {
                        // An invalid session returns null with no message set here, so the screen
                        // just leaves its busy state.
                        var sessionIsValid = await ChangeCoverageService.ValidateSession();
                        if (!sessionIsValid)
                        {
                            return null;
                        }
                        var purchaseResponse = await this.ChangeCoverageManager.PurchasePolicy();
                        // The error flags are checked in priority order: a past endorsement date,
                        // then unauthorized first bills, then a failed conversion. An errored
                        // response that matches none of the three continues into the confirmation
                        // path below.
                        if (purchaseResponse.Errored)
                        {
                            // Tells the user the session restarted. It then asks for a full reload
                            // so that the new start date and totals replace the stale figures on
                            // screen.
                            if (purchaseResponse.EndorsementInPast)
                            {
                                await UserDialogs.AlertAsync("Your session was restarted. You can continue where you left off, though your start date and totals may be different than your previous session.", "Session Updated", Strings.CONTINUE);
                                reloadNeeded = true;
                                return null;
                            }
                            else if(!purchaseResponse.PolicyFirstBillsAuthorized)
                            {
                                paymentError = Strings.PaymentError;
                                return null;
                            }
                            else if (!purchaseResponse.PolicyConverted)
                            {
                                // This shows the error page and stops, so no policy id is set and
                                // no confirmation is built.
                                this.ChangeCoverageService.NavigateToErrorPage(Strings.ChangeCoverageDefaultErrorTitle, Strings.ChangeCoverageDefaultErrorMessage, false);
                                return null;
                            }
                        }
                        // Stores the policy id from the response before the confirmation model is
                        // initialized with that response.
                        await this.ChangeCoverageManager.SetNewPolicyId(purchaseResponse.PolicyId);
                        var model = ServiceLocator.Current.GetInstance<CoverageConfirmationViewModel>();
                        await model.InitializeViewModel(purchaseResponse);
                        return model;
                    });
                    // Runs InitializeViewModel again, which resets validators, pets, totals and
                    // billing fields, and it can throw into the catch below.
                    if (reloadNeeded)
                    {
                        await this.InitializeViewModel();
                    }
                    // Shown through the bound ErrorMessage, so the user stays on this screen and
                    // can edit the payment method.
                    if (paymentError != null)
                    {
                        ErrorMessage = paymentError;
                    }
                    // Non-null only when the purchase went through. The stack is cleared down to
                    // the HomePage type, and the confirmation page, bound by hand to the prepared
                    // model, is put in place with InsertAndGoBack.
                    if (model != null)
                    {
                        NavService.ClearStackToType(typeof(HomePage));
                        var page = ServiceLocator.Current.GetInstance<CoverageConfirmationPage>();
                        page.BindingContext = model;
                        await this.NavService.InsertAndGoBack(page);
                    }

                }
            }
            catch(Exception ex)
            {
                Logger.LogError(ex, "FinalizeCoverageViewModel", "HandleButtonPurchaseCommand");
                ErrorMessage = Strings.DefaultError;
            }
            // Runs after success, after an early stop, and after a caught exception, so the screen
            // never stays busy or locked.
            IsBusy = false;
            CanExecuteCommands = true;
        }
        bool ButtonPurchaseCommandCanExecute(object arg)
        {
            return CanExecuteCommands;
        }




        /// <summary>
        /// Decides which first-bill rows show and whether a total is shown. For example, wellness
        /// 10 with insurance -5 shows both rows, marks insurance as a credit and hides the total.
        /// Wellness 10 with insurance 0 shows only the wellness row and the total.
        /// </summary>
        private void PopulateFirstBillInformation(PolicyData policy)
        {
            var addFirstBill = false;

            // Wellness First Bill Row
            if (policy.WellnessFirstBill != 0)
            {
                this.WellnessFirstBillPresent = true;
                // A negative wellness amount still shows the row but leaves its title unchanged,
                // so it keeps any earlier title.
                if (policy.WellnessFirstBill > 0)
                {
                    this.WellnessFirstBillTitle = "One-time Wellness Rewards Back-payment Due Today";
                }
            
                addFirstBill = true;
            }
            else
            {
                this.WellnessFirstBillPresent = false;
            }

            // Insurance First Bill Row
            if (policy.InsuranceFirstBill != 0)
            {
                this.InsuranceFirstBillPresent = true;

                // A credit cancels any total set by the wellness row, so ShowTotalFirstBill is
                // false whenever insurance is negative.
                if (policy.InsuranceFirstBill < 0)
                {
                    this.InsuranceFirstBillTitle = "Today’s One-time Credit for Plan Changes";
                    this.InsuranceFirstBillIsCredit = true;
                    addFirstBill = false;
                }
                else
                {
                    addFirstBill = true;
                    this.InsuranceFirstBillTitle = "Prorated Insurance\nDue Today";
                    this.InsuranceFirstBillIsCredit = false;
                }
                
            }
            else
            {
                this.InsuranceFirstBillPresent = false;
            }

            // An amount of exactly zero never turns the total on by itself; with both amounts
            // zero, no rows and no total are shown.
            this.ShowTotalFirstBill = addFirstBill;
        }

        /// <summary>
        /// Fills only one set of fields. Bank payment gets the masked routing and account numbers,
        /// and anything else is treated as a card with a masked number and expiry, leaving the
        /// other set untouched.
        /// </summary>
        private void PopulateBillingFields()
        {
            
            // Any payment type value other than EFT, including an unknown one, takes the card
            // branch.
            this.IsPaymentBank = _billingResponse.PaymentTypeValue == (int)PaymentOptions.EFT;
            


            if (this.IsPaymentBank)
            {
                this.RoutingNumber = _billingResponse.EftRoutingNumberMasked;
                this.AccountNumber = _billingResponse.EftBankAccountNumberMasked;
               
            }
            else
            {
                this.FormattedCardNumber = _billingResponse.CreditCardNumberMasked;
                // A missing month or year falls back to "01" or "20". A present int is printed
                // without padding, so month 3 with no year gives "3/20".
                var expMonth = _billingResponse.CreditCardExpirationMonth?.ToString() ?? "01";
                var expYear = _billingResponse.CreditCardExpirationYear?.ToString() ?? "20";
                this.ExpirationDate = expMonth + "/" + expYear;

            }

        }
    }
}
