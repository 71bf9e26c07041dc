/*
 * Backs the review step of a coverage-change flow. InitializeViewModel takes a change summary,
 * either passed in or fetched from the manager, and does three things: it builds one MyPet entry
 * per pet, records whether any pet in the policy has changes, and then calls LoadMyPet. LoadMyPet
 * fills the coverage, cost and pending-change properties for one pet, read from the _petData and
 * MyPets lists that InitializeViewModel stores, so it must run after InitializeViewModel. Refresh,
 * cancel and pet selection all go back through these two methods. Each command handler clears
 * CanExecuteCommands and shows a busy state while it loads the next page or reloads data, then
 * restores both.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.Pages.Coverage;
using lormevex.TalnoRen.Mobile.Pages.NewPet;
using lormevex.TalnoRen.Mobile.Pages.Web;
using lormevex.TalnoRen.Mobile.ViewModels.Coverage;
using lormevex.TalnoRen.Mobile.ViewModels.Standard;
using lormevex.TalnoRen.Mobile.ViewModels.Web;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Managers;
using Xamarin.Essentials;
using Xamarin.Forms;
using BraraRa.Models.ChangeCoverage;
using BraraRa.Models.ChangeCoverage.Enums;
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Mobile.ViewModels.NewPetAdd;
using Task = System.Threading.Tasks.Task;
using lormevex.TalnoRen.Mobile.Pages.Home;
using lormevex.TalnoRen.Mobile.Extensions;
using lormevex.TalnoRen.Mobile.ViewModels.Home;

namespace lormevex.TalnoRen.Mobile.ViewModels.Coverage
{
    public class ReviewCoverageViewModel : ChangeCoverageBaseViewModel
    {
        private ICommand _confirmAdditionalCoverageCommand;
        private ICommand _petSelectedCommand;
        private ICommand _changeCoverageCommand;
        private ICommand _cancelPetChangesCommand;
        private ICommand _addPetCommand;
        private static Random random = new Random();
        private bool _petSelectedCommandImageClicked;
        private bool _selectConfirmAdditionalCoverageClicked;
        private IList<MyPet> _myPets;
        private CoverageItemViewModel _wellnessRewardsSummary;
        private CoverageItemViewModel _insuranceTotalSummary;
        private string _optionalRxCoverageSummary;
        private string _insuranceCostSummary;
        private CoverageItemViewModel _totalCost;
        private string _totalCostText;
        private List<CoverageItemViewModel> _startAndWaitPeriodViewModels;
        private CoverageItemViewModel _wellnessRewards;
        private CoverageItemViewModel _prescriptionDrugCoverage;
        private CoverageItemViewModel _reimbursementPercentage;
        private CoverageItemViewModel _deductible;
        private CoverageItemViewModel _reimbursementLimit;
        /// <summary>
        /// Used only by InitializeViewModel to fetch a summary when the caller does not pass one
        /// in; cancelling goes through the ChangeCoverageManager property instead.
        /// </summary>
        private readonly IChangeCoverageManager _changeCoverageManager;
        private List<PetData> _petData;
        private string _modality;
        /// <summary>
        /// Index of the pet being shown. It matches PetData.PetIndex, not a position in the list,
        /// and is the value sent to the customize page and to the cancel call.
        /// </summary>
        private int _petIndex;
        /// <summary>
        /// Policy-wide flag set in InitializeViewModel. It is true when at least one pet is new or
        /// has changed coverage, insurance or wellness, and it gates moving on to the finalize
        /// step.
        /// </summary>
        private bool _policyHasChanges;
        private MyPet _pet;
        private DateTime _policyStartDate;
        private string _petDisplayName;
        private string _insuranceTypeDisplayName;
        private ICommand _learnMoreCmd;
        private bool _pendingChanges;
        private bool _petPendingChanges;
        private string _cancelAction;

        public ReviewCoverageViewModel(IChangeCoverageManager changeCoverageManager)
        {
            _changeCoverageManager = changeCoverageManager;
            _petIndex = 0;
        }

        /// <summary>
        /// Always reloads fresh data and shows the pet with index 0. Failures are only logged, with
        /// no alert to the user.
        /// </summary>
        protected override async Task RefreshViewModel()
        {
            try { await this.InitializeViewModel(0); }
            catch (Exception ex) { Logger.LogError(ex, nameof(ReviewCoverageViewModel), nameof(RefreshViewModel)); }
        }

        /// <summary>
        /// When data is supplied, as after a cancel, the summary is not fetched again. The index is
        /// stored before LoadMyPet runs, so the chosen pet is the one shown.
        /// </summary>
        public async Task InitializeViewModel(int petIndex = 0, GetChangeCoverageSummaryDataResponse data = null)
        {
            if (data == null)
            {
                data = await _changeCoverageManager.GetSummaryData();
            }

            // Reset first so that a reload works out the flag again from the new data instead of
            // keeping an earlier true.
            _policyHasChanges = false;
            this._petData = data.PetParentData.Pets;
            this._petIndex = petIndex;
            // Any value other than "month" in any letter case, including null, gives "Annual". For
            // example, "MONTH" becomes "Monthly" and "year" becomes "Annual". The result is used
            // later in TotalCostText.
            this._modality = string.Equals(data.Modality, "month", StringComparison.CurrentCultureIgnoreCase) ? "Monthly" : "Annual";

            PolicyManager policyManager = CommonServiceLocator.ServiceLocator.Current.GetInstance<PolicyManager>();
            HideWellness = policyManager.HideWellness;

            List<MyPet> myPets = new List<MyPet>();
            foreach (var pet in this._petData)
            {
                var myPet = new MyPet
                {
                    PetIndex = pet.PetIndex,
                    Name = pet.Name,
                    Id = pet.PetIndex.ToString()
                };
                // Pictures are matched on PetId, while the MyPet entry is keyed by PetIndex; its
                // Id is the index as text, so index 2 gives "2".
                var petDetail = data.PetPictureDetails.FirstOrDefault(a => a.petId == pet.PetId);
                if (petDetail != null)
                {
                    // The lambda decodes the base64 text each time the image source asks for a
                    // stream. Decoding therefore happens when the image loads, not during this
                    // method.
                    myPet.ImageResource = ImageSource.FromStream(() => new MemoryStream(Convert.FromBase64String(petDetail.petImageBase64)));
                }
                else
                {
                    // Species must not be null here. A case-insensitive "dog" picks the canine
                    // default picture, and every other species gets the feline one.
                    myPet.ImageResource = pet.Species.Equals("dog", StringComparison.CurrentCultureIgnoreCase)
                    ? ImageSource.FromFile("caninedefault")
                    : ImageSource.FromFile("felinedefault");
                }
                // Waiting-period end dates are copied only for new pets. The orthopedic date is
                // copied only for dogs, so for other species it keeps its default value.
                if (pet.IsNewPet)
                {
                    myPet.AccidentPeriodEndDate = pet.AccStartDate;
                    myPet.IllnessWaitingPeriodEndDate = pet.IllnessStartDate;
                    if (pet.Species.Equals("dog", StringComparison.CurrentCultureIgnoreCase))
                    {
                        myPet.OrthopedicWaitingPeriodEndDate = pet.OrthoStartDate;
                    }
                    myPet.IsNew = true;
                }

                // A single pet with any of these five flags is enough to mark the whole policy as
                // changed.
                if (pet.IsNewPet || pet.ChangedCoverage || pet.InsuranceChanged || pet.WellnessAdded || pet.WellnessChanged)
                {
                    _policyHasChanges = true;
                }
                myPets.Add(myPet);
            }

            PolicyStartDate = data.PetParentData.PolicyData.StartDate;

            this.MyPets = myPets;
            // Must come after MyPets is assigned, because LoadMyPet looks up the selected entry in
            // that list.
            this.LoadMyPet(this._petIndex);
        }

        public MyPet Pet
        {
            get { return _pet; }
            set { Set(() => Pet, ref _pet, value); }
        }

        /// <summary>
        /// Fixed at 2: the review stage is the second of the three stages whose titles follow.
        /// </summary>
        public int CurrentNumber
        {
            get
            {
                return 2;
            }
        }
        public bool IsNewCoverage { get; set; }

        public string Stage1Title
        {
            get
            {
                return Strings.SelectCoverage_Customize;
            }
        }

        public string Stage2Title
        {
            get
            {
                return Strings.Review;
            }
        }

        public string Stage3Title
        {
            get
            {
                return Strings.Finalize;
            }
        }

        public bool HideWellness { get; set; }

        /// <summary>
        /// The lazy getter means bindings never see null unless the setter is given null. LoadMyPet
        /// replaces the instance on every pet load.
        /// </summary>
        public CoverageItemViewModel ReimbursementLimit
        {
            get
            {
                return _reimbursementLimit ?? (_reimbursementLimit = new CoverageItemViewModel());
            }
            set
            {
                Set(() => ReimbursementLimit, ref _reimbursementLimit, value);
            }
        }

        public CoverageItemViewModel Deductible
        {
            get
            {
                return _deductible ?? (_deductible = new CoverageItemViewModel());
            }
            set
            {
                Set(() => Deductible, ref _deductible, value);
            }
        }

        public CoverageItemViewModel ReimbursementPercentage
        {
            get
            {
                return _reimbursementPercentage ?? (_reimbursementPercentage = new CoverageItemViewModel());
            }
            set
            {
                Set(() => ReimbursementPercentage, ref _reimbursementPercentage, value);
            }
        }

        public CoverageItemViewModel PrescriptionDrugCoverage
        {
            get
            {
                return _prescriptionDrugCoverage ?? (_prescriptionDrugCoverage = new CoverageItemViewModel());
            }
            set
            {
                Set(() => PrescriptionDrugCoverage, ref _prescriptionDrugCoverage, value);
            }
        }

        public CoverageItemViewModel WellnessRewards
        {
            get
            {
                return _wellnessRewards ?? (_wellnessRewards = new CoverageItemViewModel());
            }
            set
            {
                Set(() => WellnessRewards, ref _wellnessRewards, value);
            }
        }

        /// <summary>
        /// Nothing in this class fills the list; the getter only makes sure bindings see an empty
        /// list rather than null.
        /// </summary>
        public List<CoverageItemViewModel> StartAndWaitPeriodViewModels
        {
            get
            {
                return _startAndWaitPeriodViewModels ?? (_startAndWaitPeriodViewModels = new List<CoverageItemViewModel>());
            }
            set
            {
                Set(() => StartAndWaitPeriodViewModels, ref _startAndWaitPeriodViewModels, value);
            }
        }

        public DateTime PolicyStartDate
        {
            get
            {
                return _policyStartDate;
            }
            set
            {
                Set(() => PolicyStartDate, ref _policyStartDate, value);
            }
        }

        /// <summary>
        /// Raises the change notification on every assignment, even when the value is the same.
        /// </summary>
        public string PetDisplayName
        {
            get
            {
                return _petDisplayName;
            }
            set
            {
                _petDisplayName = value;
                RaisePropertyChanged(() => PetDisplayName);
            }
        }

        public string InsuranceTypeDisplayName
        {
            get
            {
                return _insuranceTypeDisplayName;
            }
            set
            {
                _insuranceTypeDisplayName = value;
                RaisePropertyChanged(nameof(InsuranceTypeDisplayName));
            }
        }

        public CoverageItemViewModel InsuranceTotalSummary
        {
            get { return _insuranceTotalSummary; }
            set
            {
                Set<CoverageItemViewModel>(() => InsuranceTotalSummary, ref _insuranceTotalSummary, value);
            }
        }

        public CoverageItemViewModel WellnessRewardsSummary
        {
            get { return _wellnessRewardsSummary; }
            set
            {
                Set<CoverageItemViewModel>(() => WellnessRewardsSummary, ref _wellnessRewardsSummary, value);
            }
        }

        public CoverageItemViewModel TotalCost
        {
            get { return _totalCost; }
            set
            {
                Set<CoverageItemViewModel>(() => TotalCost, ref _totalCost, value);
            }
        }

        public string TotalCostText
        {
            get { return _totalCostText; }
            set
            {
                Set<string>(() => TotalCostText, ref _totalCostText, value);
            }
        }
        
        public IList<MyPet> MyPets
        {
            get { return _myPets ?? (_myPets = new List<MyPet>()); }
            set
            {
                Set(() => MyPets, ref _myPets, value);
            }
        }

        public ICommand SelectCoverageBtnCmd => _confirmAdditionalCoverageCommand ?? (_confirmAdditionalCoverageCommand = new Command(HandleConfirmAdditionalCoverageCommand));

        public ICommand PetSelectedCommand => _petSelectedCommand ?? (_petSelectedCommand = new Command(HandlePetSelectedCommand));

        public ICommand ChangeCoverageCommand => _changeCoverageCommand ?? (_changeCoverageCommand = new Command(HandleChangeCoverageCommand));

        /// <summary>
        /// The can-execute delegate mirrors CanExecuteCommands. The handler itself does not check
        /// that flag before it runs.
        /// </summary>
        public ICommand CancelPetChangesCommand => _cancelPetChangesCommand ?? (_cancelPetChangesCommand = new Command(HandleCancelPetCommand, CancelPetCommandCanExecute));

        public ICommand AddPetCommand => _addPetCommand ?? (_addPetCommand = new Command(HandleAddPetCommand, AddPetCommandCanExecute));

        public ICommand LearnMoreCmd => _learnMoreCmd ?? (_learnMoreCmd = new Command(HandleLearnMoreCmd));

        /// <summary>
        /// Busy text is set on both this model and the web view model, so a loading state shows
        /// while the page opens. Commands are turned back on only after the navigation call
        /// completes.
        /// </summary>
        private async void HandleLearnMoreCmd(object obj)
        {
            CanExecuteCommands = false;
            this.SetBusy(Strings.Loading);
            var model = CommonServiceLocator.ServiceLocator.Current.GetInstance<WebViewViewModel>();
            model.SetBusy(Strings.Loading);
            model.Uri = "https://www.insurer.example/coverage/pet-insurance-plan/waiting-period";
            model.PageTitle = Strings.LearnMore;
            await NavService.NavigateAsync<WebViewPage, WebViewViewModel>(model);
            CanExecuteCommands = true;
            IsBusy = false;
        }

        private async void HandleChangeCoverageCommand(object obj)
        {
            // Drops repeated taps while another command is still running.
            if (!this.CanExecuteCommands) return;

            this.CanExecuteCommands = false;
            SetBusy(Domain.Strings.Loading);

            try
            {
                // Navigation to the customize page runs on a worker thread with the current pet
                // index. Any exception it throws still reaches the catch below through the await.
                await Task.Run(async () =>
                {
                    await this.ChangeCoverageService.NavigateToCustomizePage(this._petIndex);
                }
                );
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, nameof(ReviewCoverageViewModel), nameof(HandleChangeCoverageCommand));
                await this.UserDialogs.AlertAsync(Strings.DefaultError, Strings.Error, Strings.OK);
            }
            // Reached on both success and failure, so commands are always turned back on after the
            // alert.
            this.CanExecuteCommands = true;
            IsBusy = false;

        }

        public bool PendingChanges
        {
            get
            {
                return _pendingChanges;
            }
            set
            {
                Set<bool>(() => PendingChanges, ref _pendingChanges, value);
            }
        }

        public bool PetPendingChanges
        {
            get
            {
                return _petPendingChanges;
            }
            set
            {
                Set<bool>(() => PetPendingChanges, ref _petPendingChanges, value);
            }
        }

        public string CancelAction
        {
            get
            {
                return _cancelAction;
            }
            set
            {
                Set<string>(() => CancelAction, ref _cancelAction, value);
            }
        }

        private bool CancelPetCommandCanExecute(object obj)
        {
            return CanExecuteCommands;
        }

        /// <summary>
        /// After the manager cancels this pet's changes, it returns a new summary. That summary is
        /// passed straight to InitializeViewModel, so no second fetch is needed.
        /// </summary>
        private async void HandleCancelPetCommand(object obj)
        {
            this.CanExecuteCommands = false;
            SetBusy(Domain.Strings.Loading);

            try
            {
                await Task.Run(async () =>

                    {
                        var petSummarydata = await ChangeCoverageManager.CancelPetChanges(this._petIndex);

                        int petIndex = this._petIndex;
                        // When the shown pet was a new pet whose cancel action is to remove it,
                        // the view falls back to index 0, since the removed index may no longer
                        // exist. For example, cancelling newly added pet 2 reloads and shows pet
                        // 0, while cancelling a change on pet 2 shows pet 2 again.
                        if(this.CancelAction == Strings.RemovePet)
                        {
                            petIndex = 0;
                        }

                        await this.InitializeViewModel(petIndex, petSummarydata);
                    }
                );
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, nameof(ReviewCoverageViewModel), nameof(HandleCancelPetCommand));
                await this.UserDialogs.AlertAsync(Strings.DefaultError, Strings.Error, Strings.OK);
            }
            // The busy state and command flag are restored after the reload or after the error
            // alert.
            IsBusy = false;
            this.CanExecuteCommands = true;

        }

        private bool AddPetCommandCanExecute(object obj)
        {
            return CanExecuteCommands;
        }

        private async void HandleAddPetCommand(object obj)
        {
            this.CanExecuteCommands = false;
            SetBusy(Domain.Strings.Loading);

            try
            {
                await Task.Run(
                          async () =>
                          {
                              // The acknowledgement view model is set up on a worker thread, and
                              // then its page is bound to it by hand before navigation.
                              var model = CommonServiceLocator.ServiceLocator.Current.GetInstance<NewPetAckViewModel>();
                              await model.InitializeViewModel();
                              var page = CommonServiceLocator.ServiceLocator.Current.GetInstance<NewPetAckPage>();
                              page.BindingContext = model;
                              // Navigation is posted to the main thread and not awaited. The code
                              // after this try block therefore clears the busy state once the
                              // navigation is queued, not when it finishes.
                              MainThread.BeginInvokeOnMainThread(async () => { await NavService.NavigateAsync(page); });
                          }
                      );
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, nameof(ReviewCoverageViewModel), nameof(HandleAddPetCommand));
                await this.UserDialogs.AlertAsync(Strings.DefaultError, Strings.Error, Strings.OK);
            }
            IsBusy = false;
            this.CanExecuteCommands = true;

        }

        private async void HandleConfirmAdditionalCoverageCommand(object obj)
        {

            // Checked before the busy state is set, so a repeated tap or a policy with no changes
            // leaves the flags as they were.
            if (!this.CanExecuteCommands)
                return;
            // With no change on any pet, as worked out in InitializeViewModel, the user sees the
            // "no changes" alert and stays on this page.
            if(!_policyHasChanges)
            {
                await UserDialogs.AlertAsync(Strings.NoChangesDetectedErrorMessage, Strings.UnableToContinue, Strings.OK);
                return;
            }
            CanExecuteCommands = false;
            SetBusy(Domain.Strings.Loading);

            try
            {
                // The finalize view model is initialized on a worker thread and returned.
                // Navigation then happens after the await, back in the handler's own context.
                var coverageVM = await Task.Run(                
                    async () =>
                    {
                        var model = CommonServiceLocator.ServiceLocator.Current.GetInstance<FinalizeCoverageViewModel>();
                        await model.InitializeViewModel();
                        return model;
                    }
                );
                await NavService.NavigateAsync<FinalizeCoveragePage, FinalizeCoverageViewModel>(coverageVM);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, nameof(ReviewCoverageViewModel), nameof(HandleConfirmAdditionalCoverageCommand));
                await this.UserDialogs.AlertAsync(Strings.DefaultError, Strings.Error, Strings.OK);
            }
            this.CanExecuteCommands = true;
            IsBusy = false;

        }
        
        private async void HandlePetSelectedCommand(object obj)
        {
            // Guards against a second pet tap while one is being handled. The flag is cleared
            // again after success or after the error alert.
            if(_petSelectedCommandImageClicked) return;
            _petSelectedCommandImageClicked = true;
            try
            {
                // The command parameter must be a pet index whose text form parses as an integer,
                // such as "1". Text that is not a number throws, and the catch below reports it to
                // the user.
                int pet = int.Parse(obj.ToString());
                _petIndex = pet;
                this.LoadMyPet(pet);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, nameof(ReviewCoverageViewModel), nameof(HandlePetSelectedCommand));
                await this.UserDialogs.AlertAsync(Strings.DefaultError, Strings.Error, Strings.OK);
            }
            _petSelectedCommandImageClicked = false;
        }

        /// <summary>
        /// Fills every per-pet display property from _petData and MyPets, which InitializeViewModel
        /// must fill first.
        /// </summary>
        public void LoadMyPet(int petIndex)
        {
            PetData petInfo = _petData.FirstOrDefault(a => a.PetIndex == petIndex);
            // Pet is assigned before the null check. An index with no matching data sets Pet to
            // null and leaves the other properties holding the previous pet's values.
            this.Pet = this.MyPets.FirstOrDefault(a => a.PetIndex == petIndex);

            if (petInfo == null) return;

            PetDisplayName = $"{petInfo.Name}{Strings.ZalrivioPlanText}";
            // The insurance type label always comes from the current coverage, even when new
            // coverage is what gets displayed.
            InsuranceTypeDisplayName = this.GetInsuranceTypedisplayText(petInfo.CurrentPetCoverage.InsuranceType);               

            // Pets that are new or have changed coverage show their new coverage, and all others
            // show their current coverage. A pet whose only change is to wellness therefore shows
            // its current coverage.
            PetCoverageData petCoverage = (petInfo.ChangedCoverage || petInfo.IsNewPet) ? petInfo.NewPetCoverage : petInfo.CurrentPetCoverage;

            #region Package Values

            ReimbursementLimit = new CoverageItemViewModel
            {
                Title = Strings.SelectCoverage_ReimbursementPanelTitle,
                Value = petCoverage.AnnualMax                
            };

            Deductible = new CoverageItemViewModel
            {
                Title = Strings.AnnualDeductible,
                Value = petCoverage.Deductible
            };

            ReimbursementPercentage = new CoverageItemViewModel
            {
                Title = Strings.SelectCoverage_ReimbursementPercentagePanelTitle,
                Value = petCoverage.Reimbursement
            };

            PrescriptionDrugCoverage = new CoverageItemViewModel
            {
                Title = Strings.SelectCoverage_PrescriptionDrugCovearagePanelTitle,
                Value = petCoverage.RxOption ? "Yes" : "No - Opted Out",

            };

            // A wellness amount of 0 is shown as "No Plan Added"; otherwise the short display text
            // is used. The row is hidden when the policy manager hides wellness.
            WellnessRewards = new CoverageItemViewModel
            {
                Title = Strings.AnnualWellnessRewards, 
                Value = petCoverage.WellnessAmount == 0 ? "No Plan Added" : petCoverage.WellnessShortDisplay,
                Visible = !HideWellness
            };
            // OriginalValue is filled only for existing pets, so the current values can be shown
            // next to the chosen ones. New pets have no earlier coverage to compare.
            if(!petInfo.IsNewPet)
            {
                ReimbursementLimit.OriginalValue = petInfo.CurrentPetCoverage.AnnualMax;
                Deductible.OriginalValue = petInfo.CurrentPetCoverage.Deductible;
                ReimbursementPercentage.OriginalValue = petInfo.CurrentPetCoverage.Reimbursement;
                PrescriptionDrugCoverage.OriginalValue = petInfo.CurrentPetCoverage.RxOption ? "Yes" : "No - Opted Out";
                WellnessRewards.OriginalValue = petInfo.CurrentPetCoverage.WellnessAmount == 0 ? "No Plan Added" : petInfo.CurrentPetCoverage.WellnessShortDisplay;

            }
            #endregion

            // "C" formats the amount as currency in the current culture; for example, 45.5 becomes
            // "$45.50" under en-US.
            InsuranceTotalSummary = new CoverageItemViewModel
            {
                Value = petCoverage.InsuranceAmount.ToString("C")                
            };

            WellnessRewardsSummary = new CoverageItemViewModel
            {
                Value = petCoverage.WellnessAmount.ToString("C")
            };
            TotalCost = new CoverageItemViewModel
            {
                Value = petCoverage.TotalAmount.ToString("C")
            };
            // With name "Rex" and a monthly modality, this gives "Rex's Monthly Total".
            TotalCostText = petInfo.Name + "'s " + _modality + " Total";

            // The old selection is cleared before the new one is marked, so this code leaves at
            // most one pet selected.
            var selectedItem = this.MyPets.FirstOrDefault(y => y.IsSelected);
            if (selectedItem != null) selectedItem.IsSelected = false;

            selectedItem = this.MyPets.FirstOrDefault(y => y.PetIndex.Equals(petIndex));
            if (selectedItem != null) selectedItem.IsSelected = true;
            // The pet-level pending check covers new pets, changed coverage and wellness changes;
            // InsuranceChanged is not part of it. CancelAction is set to the RemovePet text for
            // new pets and to the CancelChanges text for all others, and HandleCancelPetCommand
            // compares against the RemovePet text.
            if (petInfo.IsNewPet || petInfo.ChangedCoverage || petInfo.WellnessAdded || petInfo.WellnessChanged)
            {
                CancelAction = petInfo.IsNewPet ? Strings.RemovePet : Strings.CancelChanges;
                PetPendingChanges = true;
                if (!petInfo.IsNewPet)
                {
                    // Earlier cost totals are set only for existing pets with pending changes, as
                    // the values to compare against.
                    InsuranceTotalSummary.OriginalValue = petInfo.CurrentPetCoverage.InsuranceAmount.ToString("C");
                    WellnessRewardsSummary.OriginalValue = petInfo.CurrentPetCoverage.WellnessAmount.ToString("C");
                    TotalCost.OriginalValue = petInfo.CurrentPetCoverage.TotalAmount.ToString("C");
                }
            }
            else
            {
                PetPendingChanges = false;
            }

        }

        /// <summary>
        /// Maps an InsuranceType value, received as an int, to its label. Any value not listed
        /// returns an empty string.
        /// </summary>
        public string GetInsuranceTypedisplayText(int insuranceType)
        {
            switch(insuranceType)
            {
                case (int)InsuranceType.FullCoverage:
                    return "Full Coverage";
                case (int)InsuranceType.AccidentOnly:
                    return "Accident Only";
                case (int)InsuranceType.None:
                    return "None";
                case (int)InsuranceType.StandaloneWellness:
                    return "Standalone Wellness";
                case (int)InsuranceType.CriticalCare:
                    return "Critical Care";
                default:
                    return "";
            }
        }
    }   
}
