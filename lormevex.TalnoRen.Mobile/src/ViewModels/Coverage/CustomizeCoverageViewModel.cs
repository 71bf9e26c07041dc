/*
 * Backs the screen where a pet's coverage is customized. Each option list (annual maximum,
 * deductible, reimbursement percentage, wellness) is laid out as rows of up to five tappable
 * items, and each item is flagged as the chosen value and/or the pet's existing value. A selection
 * command clears the old choice in its grid and stores the tapped item's Value in a private field.
 * Recalculate then saves all four values plus the prescription-drug flag through the
 * change-coverage manager for PetIndex and awaits InitializeViewModel. Changing
 * PrescriptionDrugCoverage reaches the same save through the class's own PropertyChanged handler,
 * subscribed in the constructor. Slow work runs inside Task.Run behind SetBusy; the other commands
 * show alerts, open a tel: URI, or navigate to the pet edit and review pages.
 */
using CommonServiceLocator;
using Xamarin.Forms;
using Xamarin.CustomControls;
using Autofac;
using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.ViewModels.Standard;
using lormevex.TalnoRen.Mobile.ViewModels.NewPetAdd;
using lormevex.TalnoRen.Mobile.Pages.NewPet;
using lormevex.TalnoRen.Service;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Managers;
using System.ComponentModel;

namespace lormevex.TalnoRen.Mobile.ViewModels.Coverage
{
    public partial class CustomizeCoverageViewModel : ChangeCoverageBaseViewModel
    {
        #region -- Commands --

        /// <summary>
        /// Command fields are filled on the first read of their property and reused afterwards, so
        /// every binding gets the same instance.
        /// </summary>
        ICommand _displayWellnessRewardsTipCommand;
        ICommand _reviewNewCoverageCommand;
        ICommand _callCommand;
        ICommand _cancelPopupCommand;
        ICommand _toolTipCommand;

        /// <summary>
        /// Injected logger, used by the call and tooltip handlers; the selection, review and
        /// property-change handlers log through Logger instead.
        /// </summary>
        ILogger _logger;

        /// <summary>
        /// Set while a review navigation is in progress so that repeated taps return immediately;
        /// it is cleared once that attempt finishes or fails.
        /// </summary>
        bool _reviewNewCoverageClicked = false;
        bool _viewModelInitialized = false;
        /// <summary>
        /// Currently chosen value for each option. Recalculate saves these, and the grid builders
        /// compare them exactly, without trimming, to set IsSelected.
        /// </summary>
        string _annualMaximum;
        string _reimbursementPercentage;
        string _wellness;
        string _deductible;
        /// <summary>
        /// The pet's existing values. The grid builders trim both sides before comparing them to
        /// set IsCurrent; a null original matches no item.
        /// </summary>
        string _annualMaximumOriginal;
        string _reimbursementPercentageOriginal;
        string _wellnessOriginal;
        string _deductibleOriginal;
		/// <summary>
		/// Stays null until ChangeCoverageManager is first read.
		/// </summary>
		IChangeCoverageManager _changeCoverageManager;
        PetsManager _petsManager;
        bool _hidePrescriptionDrugCoverage;
        string _wellnessRewardsDesription;
        bool _wellnessRewardsPanelDescVisible;
        bool _isWellnessRewardsPopupVisible;
        string _modality;
        string _modalityShort;
        string _accidentAndIllnessTitle;


        /// <summary>
        /// Resolved from the service locator on first use and cached in the field, so the
        /// constructor does not need the manager injected.
        /// </summary>
        IChangeCoverageManager ChangeCoverageManager
		{
			get
			{
				if(_changeCoverageManager == null)
					_changeCoverageManager = ServiceLocator.Current.GetInstance<IChangeCoverageManager>();
				return _changeCoverageManager;
			}
		}

		#endregion

		#region -- Constructors --

		/// <summary>
		/// Empty option lists are created here, so reading a grid before options are loaded gives
		/// zero rows rather than a null reference. IsNewPet starts false, which keeps
		/// EditPetCommand disabled until something sets it.
		/// </summary>
		public CustomizeCoverageViewModel(ILogger logger, PetsManager petsManager)
		{
			_logger = logger;

			AnnualMaximumValidValues = new List<ValidValue<string>>();
			DeductibleValidValues = new List<ValidValue<string>>();
			ReimbursementPercentageValidValues = new List<ValidValue<string>>();
			WellnessValidValues = new List<ValidValue<string>>();

            Title = Strings.AdjustthePlan;

            IsNewPet = false;

            AccidentAndIllnessTitle = Strings.AccidentAndIllness;

            WellnessRewardsPanelDescVisible = false;
            // Subscribing to its own notifications is what links a PrescriptionDrugCoverage change
            // to a save and reload.
            this.PropertyChanged += CustomizeCoverageViewModel_PropertyChanged;

            _petsManager = petsManager;
        }
        #endregion

        #region -- Private helpers --

        /// <summary>
        /// A refresh and the reload at the end of Recalculate go through the same
        /// InitializeViewModel call.
        /// </summary>
        protected override async Task RefreshViewModel()
        {
            await InitializeViewModel();
        }

        #endregion

        #region -- properties --

        /// <summary>
        /// Fixed step index and stage captions, returned as constants and localized strings without
        /// reference to any state.
        /// </summary>
        public int CurrentNumber
        {
            get
            {
                return 1;
            }
        }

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


        /// <summary>
        /// Identifies the pet for both the save in Recalculate and the edit page, passed unchanged
        /// to SavePetCoverage and to NewPetViewModel.InitializeViewModel.
        /// </summary>
        public int PetIndex { get; set; }

        public bool HidePrescriptionDrugCoverage
        {
            get
            {
                return _hidePrescriptionDrugCoverage;
            }
            set
            {
                   Set(() => HidePrescriptionDrugCoverage, ref _hidePrescriptionDrugCoverage,value);    
            }
        }

        public string WellnessRewardsDescription
        {
            get
            {
                return _wellnessRewardsDesription;
            }
            set
            {
       
                Set(() => WellnessRewardsDescription, ref _wellnessRewardsDesription, value); ;

            }
        }

        /// <summary>
        /// Unlike the Set-based properties, this setter raises its notification on every
        /// assignment, even when the value does not change.
        /// </summary>
        public bool WellnessRewardsPanelDescVisible
        {
            get
            {
                return _wellnessRewardsPanelDescVisible;
            }
            set
            {
                _wellnessRewardsPanelDescVisible = value;
                RaisePropertyChanged("WellnessRewardsPanelDescVisible");
            }
        }

        /// <summary>
        /// Also notifies on every assignment. CancelPopupCommand sets it to false.
        /// </summary>
        public bool IsWellnessRewardsPopupVisible
        {
            get
            {
                return _isWellnessRewardsPopupVisible;
            }
            set
            {
                _isWellnessRewardsPopupVisible = value;
                RaisePropertyChanged("IsWellnessRewardsPopupVisible");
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

                Set(() => Modality, ref _modality, value); ;

            }
        }

        public string ModalityShort
        {
            get
            {
                return _modalityShort;
            }
            set
            {

                Set(() => ModalityShort, ref _modalityShort, value); ;

            }
        }

        public string AccidentAndIllnessTitle
        {
            get
            {
                return _accidentAndIllnessTitle;
            }
            set
            {

                Set(() => AccidentAndIllnessTitle, ref _accidentAndIllnessTitle, value); ;

            }
        }

        /// <summary>
        /// Besides notifying the view, the notification raised by this setter carries the name that
        /// CustomizeCoverageViewModel_PropertyChanged matches on, so each change starts a save and
        /// reload.
        /// </summary>
        bool _prescriptionDrugCoverage;

        public bool PrescriptionDrugCoverage
        {
            get
            {
                return _prescriptionDrugCoverage;
            }
            set
            {
                Set(() => PrescriptionDrugCoverage, ref _prescriptionDrugCoverage, value); ;
            }
        }

        /// <summary>
        /// Read by EditPetCommandCanExecute; editing the pet is possible only while this is true.
        /// </summary>
        bool _IsNewPet;

        public bool IsNewPet
        {
            get
            {
                return _IsNewPet;
            }
            set
            {
                Set(() => IsNewPet, ref _IsNewPet, value); ;
            }
        }

        bool _insuranceChanged;

        public bool InsuranceChanged
        {
            get
            {
                return _insuranceChanged;
            }
            set
            {
                Set(() => InsuranceChanged, ref _insuranceChanged, value); ;
            }
        }

        decimal _wellnessFirstBill;

        public decimal WellnessFirstBill
        {
            get
            {
                return _wellnessFirstBill;
            }
            set
            {
                Set(() => WellnessFirstBill, ref _wellnessFirstBill, value); ;
            }
        }

        bool _wellnessBackPayPresent;

        public bool WellnessBackPayPresent
        {
            get
            {
                return _wellnessBackPayPresent;
            }
            set
            {
                Set(() => WellnessBackPayPresent, ref _wellnessBackPayPresent, value); ;
            }
        }

        string _title;

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                Set(() => Title, ref _title, value); ;
            }
        }

        ImageSource _petImageResource;

        public ImageSource PetImageResource
        {
            get
            {
                return _petImageResource;
            }
            set
            {
                Set(() => PetImageResource, ref _petImageResource, value); ;
            }
        }

        string _petName;

        public string PetName
        {
            get
            {
                return _petName;
            }
            set
            {
                Set(() => PetName, ref _petName, value); ;
            }
        }

        string _petDescription;

        public string PetDescription
        {
            get
            {
                return _petDescription;
            }
            set
            {
                Set(() => PetDescription, ref _petDescription, value); ;
            }
        }

        decimal _insuranceTotal;

        public decimal InsuranceTotal
        {
            get
            {
                return _insuranceTotal;
            }
            set
            {
                Set(() => InsuranceTotal, ref _insuranceTotal, value); ;
            }
        }

        decimal _currentInsuranceTotal;

        public decimal CurrentInsuranceTotal
        {
            get
            {
                return _currentInsuranceTotal;
            }
            set
            {
                Set(() => CurrentInsuranceTotal, ref _currentInsuranceTotal, value); ;
            }
        }

        decimal _totalCost;

        public decimal TotalCost
        {
            get
            {
                return _totalCost;
            }
            set
            {
                Set(() => TotalCost, ref _totalCost, value); ;
            }
        }

        decimal _currentTotalCost;
        public decimal CurrentTotalCost
        {
            get
            {
                return _currentTotalCost;
            }
            set
            {
                Set(() => CurrentTotalCost, ref _currentTotalCost, value); ;
            }
        }

        decimal _wellnessRewardsTotal;

        public decimal WellnessRewardsTotal
        {
            get
            {
                return _wellnessRewardsTotal;
            }
            set
            {
                Set(() => WellnessRewardsTotal, ref _wellnessRewardsTotal, value); ;
            }
        }

        decimal _currentWellnessRewardsTotal;

        public decimal CurrentWellnessRewardsTotal
        {
            get
            {
                return _currentWellnessRewardsTotal;
            }
            set
            {
                Set(() => CurrentWellnessRewardsTotal, ref _currentWellnessRewardsTotal, value); ;
            }
        }

        decimal _prescriptionDrugCoverageTotal;

        public decimal PrescriptionDrugCoverageTotal
        {
            get
            {
                return _prescriptionDrugCoverageTotal;
            }
            set
            {
                Set(() => PrescriptionDrugCoverageTotal, ref _prescriptionDrugCoverageTotal, value); ;
            }
        }

        /// <summary>
        /// Source lists for the four grids. DisplayText is what an item shows, and Value is what a
        /// selection stores. A grid is built from these lists only when its row data is null, so
        /// changing a list afterwards does not alter a grid already built.
        /// </summary>
        public List<ValidValue<string>> AnnualMaximumValidValues { get; set; }
        public List<ValidValue<string>> DeductibleValidValues { get; set; }
        public List<ValidValue<string>> ReimbursementPercentageValidValues { get; set; }
        public List<ValidValue<string>> WellnessValidValues { get; set; }

        List<List<CoverageAmountItemViewModel>> _reimbursementLimitsRowData;
        /// <summary>
        /// Built on first read. While the field is null the getter calls GetReimbursementLimitData,
        /// which fills the field through the setter. An empty option list still produces a non-null
        /// empty grid, and later reads return that cached grid without rebuilding it.
        /// </summary>
        public List<List<CoverageAmountItemViewModel>> ReimbursementLimitsRowData
        {
            get
            {
                if (_reimbursementLimitsRowData == null)
                {
                    GetReimbursementLimitData();
                }
                return _reimbursementLimitsRowData;
            }
            set
            {
                Set(() => ReimbursementLimitsRowData, ref _reimbursementLimitsRowData, value);
            }
        }

        /// <summary>
        /// Lays out AnnualMaximumValidValues five per row, keeping their order. For example, 12
        /// values give three rows of 5, 5 and 2 items; valueCount carries across rows, so each
        /// value appears exactly once.
        /// </summary>
        void GetReimbursementLimitData()
        {
            var columnCount = 5;
            
            var ReimbursementLimitData = new List<List<CoverageAmountItemViewModel>>();
            List<CoverageAmountItemViewModel> newList;
            var valueCount = 0;

            // The decimal division keeps the fraction so that Ceiling rounds up: 12 / 5 = 2.4
            // becomes 3. Integer division would give 2 and drop the last two values.
            var newRowCount = (int)Math.Ceiling((decimal)AnnualMaximumValidValues.Count / (decimal)columnCount);
            for (var rowCount = 0; rowCount < newRowCount; rowCount++)
            {
                newList = new List<CoverageAmountItemViewModel>();
                // column starts at 1, and the test column % 6 != 0 ends a row after its fifth
                // item. The valueCount test ends the shorter last row when the values run out.
                for (var column = 1; (column % (columnCount + 1) != 0) && valueCount < AnnualMaximumValidValues.Count; valueCount++, column++)
                {
                    var item = new CoverageAmountItemViewModel()
                    {
                        Amount = AnnualMaximumValidValues[valueCount].DisplayText,
                        Value = AnnualMaximumValidValues[valueCount].Value
                    };

                    // Exact, untrimmed match against the current choice; more than one item can be
                    // flagged if the list holds duplicate values.
                    if (item.Value == _annualMaximum)
                    {
                        item.IsSelected = true;
                    }
                    // Trimmed comparison, so the existing value still matches when the two strings
                    // differ only in surrounding whitespace.
                    if( item.Value.Trim() == _annualMaximumOriginal?.Trim())
                    {
                        item.IsCurrent = true;
                    }

                    newList.Add(item);

                }
                ReimbursementLimitData.Add(newList);
            }
            // Assigning through the setter rather than the field raises the change notification
            // for the grid.
            ReimbursementLimitsRowData = ReimbursementLimitData;
        }

        List<List<CoverageAmountItemViewModel>> _deductibleLimitsRowData;
        public List<List<CoverageAmountItemViewModel>> DeductibleLimitsRowData
        {
            get
            {
                if (_deductibleLimitsRowData == null)
                {
                    // Same lazy rule as the reimbursement grid: rebuilt only while the field is
                    // null.
                    getDeductibleLimitsRowData();
                }
                return _deductibleLimitsRowData;
            }
            set
            {
                Set(() => DeductibleLimitsRowData, ref _deductibleLimitsRowData, value);
            }
        }

        /// <summary>
        /// Same five-per-row layout as GetReimbursementLimitData, over DeductibleValidValues, with
        /// _deductible marking the selection and _deductibleOriginal the existing value.
        /// </summary>
        void getDeductibleLimitsRowData()
        {
            var columnCount = 5;
            var deductibleLimitData = new List<List<CoverageAmountItemViewModel>>();
            List<CoverageAmountItemViewModel> newList;
            var valueCount = 0;

            // Rows needed for five columns, rounded up; for example, 7 deductibles give 2 rows of
            // 5 and 2.
            var newRowCount = (int)Math.Ceiling((decimal)DeductibleValidValues.Count / (decimal)columnCount);
            for (var rowCount = 0; rowCount < newRowCount; rowCount++)
            {
                newList = new List<CoverageAmountItemViewModel>();
                for (var column = 1; (column % (columnCount + 1) != 0) && valueCount < DeductibleValidValues.Count; valueCount++, column++)
                {
                    var item = new CoverageAmountItemViewModel()
                    {
                        Amount = DeductibleValidValues[valueCount].DisplayText,
                        Value = DeductibleValidValues[valueCount].Value
                    };
                    
                    if(item.Value == _deductible)
                    {
                        item.IsSelected = true;
                    }
                    if (item.Value.Trim() == _deductibleOriginal?.Trim())
                    {
                        item.IsCurrent = true;
                    }

                    newList.Add(item);

                }
                deductibleLimitData.Add(newList);
            }
            DeductibleLimitsRowData= deductibleLimitData;
        }

        List<List<CoverageAmountItemViewModel>> _reimbursementPercentageLimitsRowData;
        public List<List<CoverageAmountItemViewModel>> ReimbursementPercentageLimitsRowData
        {
            get
            {
                if (_reimbursementPercentageLimitsRowData == null)
                {
                    GetReimbursementPercentageLimits();
                }
                return _reimbursementPercentageLimitsRowData;
            }
            set
            {
                // Plain assignment plus notification, so even an identical list raises a change.
                _reimbursementPercentageLimitsRowData = value;
                RaisePropertyChanged("ReimbursementPercentageLimitsRowData");
            }
        }

        /// <summary>
        /// Same layout over ReimbursementPercentageValidValues, compared with
        /// _reimbursementPercentage and _reimbursementPercentageOriginal.
        /// </summary>
        void GetReimbursementPercentageLimits()
        {
            // Publishes an empty grid before building, so a view reading the property in between
            // sees zero rows. The finished grid replaces it at the end, raising a second
            // notification.
            ReimbursementPercentageLimitsRowData = new List<List<CoverageAmountItemViewModel>>();
            var columnCount = 5;
            var ReimbursementPercentageLimitData = new List<List<CoverageAmountItemViewModel>>();
            List<CoverageAmountItemViewModel> newList;
            var valueCount = 0;

            var newRowCount = (int)Math.Ceiling((decimal)ReimbursementPercentageValidValues.Count / (decimal)columnCount);
            for (var rowCount = 0; rowCount < newRowCount; rowCount++)
            {
                newList = new List<CoverageAmountItemViewModel>();
                for (var column = 1; (column % (columnCount + 1) != 0) && valueCount < ReimbursementPercentageValidValues.Count; valueCount++, column++)
                {
                    var item = new CoverageAmountItemViewModel()
                    {
                        Amount = ReimbursementPercentageValidValues[valueCount].DisplayText,
                        Value = ReimbursementPercentageValidValues[valueCount].Value
                    };
                    
                    if (item.Value == _reimbursementPercentage)
                    {
                        item.IsSelected = true;
                    }
                    if (item.Value.Trim() == _reimbursementPercentageOriginal?.Trim())
                    {
                        item.IsCurrent = true;
                    }

                    newList.Add(item);

                }
                ReimbursementPercentageLimitData.Add(newList);
            }
            ReimbursementPercentageLimitsRowData = ReimbursementPercentageLimitData;
        }

        List<List<CoverageAmountItemViewModel>> _wellnessRewardsLimitsRowData;
        public List<List<CoverageAmountItemViewModel>> WellnessRewardsLimitsRowData
        {
            get
            {
                if (_wellnessRewardsLimitsRowData == null)
                {
                    GetWellnessRewardsRowData();
                }
                return _wellnessRewardsLimitsRowData;
            }
            set
            {
                _wellnessRewardsLimitsRowData = value;
                RaisePropertyChanged("WellnessRewardsLimitsRowData");
            }
        }

        /// <summary>
        /// Same layout over WellnessValidValues, compared with _wellness for the selection and
        /// _wellnessOriginal for the existing value.
        /// </summary>
        void GetWellnessRewardsRowData()
        {
            var columnCount = 5;
            var wellnessRewardsRowData = new List<List<CoverageAmountItemViewModel>>();
            List<CoverageAmountItemViewModel> newList;
            var valueCount = 0;

            // For example, 3 wellness options give Math.Ceiling(0.6) = 1 row holding all three.
            var newRowCount = (int)Math.Ceiling((decimal)WellnessValidValues.Count / (decimal)columnCount);
            for (var rowCount = 0; rowCount < newRowCount; rowCount++)
            {
                newList = new List<CoverageAmountItemViewModel>();
                for (var column = 1; (column % (columnCount + 1) != 0) && valueCount < WellnessValidValues.Count; valueCount++, column++)
                {
                    var item = new CoverageAmountItemViewModel()
                    {
                        Amount = WellnessValidValues[valueCount].DisplayText,
                        Value = WellnessValidValues[valueCount].Value
                    };
                    
                    if (item.Value == _wellness)
                    {
                        item.IsSelected = true;
                    }

                    if (item.Value.Trim() == _wellnessOriginal?.Trim())
                    {
                        item.IsCurrent = true;
                    }

                    newList.Add(item);

                }
                wellnessRewardsRowData.Add(newList);
            }
            WellnessRewardsLimitsRowData = wellnessRewardsRowData;
        }

        public ICommand WellnessRewardsDisplayTipCommand
        {
            get
            {
                if (_displayWellnessRewardsTipCommand == null)
                    _displayWellnessRewardsTipCommand = new Command(HandleWellnessRewardsDisplayTipCommand);
                return _displayWellnessRewardsTipCommand;
            }
        }

        public ICommand ReviewNewCoverageCommand
        {
            get
            {
                if (_reviewNewCoverageCommand == null)
                    _reviewNewCoverageCommand = new Command(HandleReviewNewCoverageCommand);
                return _reviewNewCoverageCommand;
            }
        }

        ICommand _editPetCommand;

        public ICommand EditPetCommand
        {
            get
            {
                if (_editPetCommand == null)
                    _editPetCommand = new Command(HandleEditPetCommand, EditPetCommandCanExecute);
                return _editPetCommand;
            }
        }

        /// <summary>
        /// Checks the can-execute rule itself as well, since Command.Execute calls the handler
        /// without consulting CanExecute.
        /// </summary>
        async void HandleEditPetCommand(object obj)
        {
            if (EditPetCommandCanExecute(null))
            {
                // Clearing CanExecuteCommands also makes EditPetCommandCanExecute return false
                // while the edit page is loading.
                CanExecuteCommands = false;
                SetBusy(Strings.Loading);

                // The edit page's view model is resolved and initialized off the UI thread for
                // PetIndex; navigation starts only once it is ready.
                var vm = await Task.Run(async () => {
                    var model = ServiceLocator.Current.GetInstance<NewPetViewModel>();
                    await model.InitializeViewModel(false, PetIndex, null);

                    return model;
                });

                await NavService.NavigateAsync<NewPetPage, NewPetViewModel>(vm, true);

                // Busy state and the command gate are restored only after navigation completes.
                IsBusy = false;
                CanExecuteCommands = true;
            }
        }

        /// <summary>
        /// Allowed only for a new pet, and only while CanExecuteCommands is still set.
        /// </summary>
        bool EditPetCommandCanExecute(object obj)
        {
            return CanExecuteCommands && IsNewPet;
        }

        bool _makeCallCommandCanExecute = true;

        public ICommand CallCommand
        {
            get
            {
                if (_callCommand == null)
                    _callCommand = new Command(HandleMakeCallCommand, MakeCallCommandCanExecute);
                return _callCommand;
            }
        }

        /// <summary>
        /// The command parameter is the number to dial. A non-string parameter becomes null and
        /// adds nothing after "tel:". Any exception from building or opening the URI is logged
        /// rather than rethrown.
        /// </summary>
        void HandleMakeCallCommand(object obj)
        {
            try
            {
                var phoneNumber = obj as string;
                Device.OpenUri(new Uri("tel:" + phoneNumber));
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "CustomizeCoverageViewModel", "HandleMakeCallCommand");
            }
        }

        bool MakeCallCommandCanExecute(object arg)
        {
            return _makeCallCommandCanExecute;
        }

        bool _makeToolTipCommandCanExecute = true;

        public ICommand ToolTipCommand
        {
            get
            {
                if (_toolTipCommand == null)
                    _toolTipCommand = new Command(HandleMakeToolTipCommand, MakeToolTipCommandCanExecute);
                return _toolTipCommand;
            }
        }

        /// <summary>
        /// The parameter is the title of the panel the tip belongs to. It is compared to each
        /// localized panel title in turn and the matching banner is shown; a title that matches
        /// none shows nothing.
        /// </summary>
        void HandleMakeToolTipCommand(object obj)
        {
            try
            {
                var contentString = obj as string;

                if (contentString == Strings.SelectCoverage_ReimbursementPanelTitle)
                {
                    // Null title and button text leave both to the dialog library's handling of
                    // null arguments.
                    UserDialogs.Alert(Strings.SelectCoverage_ReimbursementPanelBanner, null, null);
                }
                else if (contentString == Strings.SelectCoverage_DeductiblePanelTitle)
                {
                    UserDialogs.Alert(Strings.SelectCoverage_DeductiblePanelBanner, null, null);
                }
                else if (contentString == Strings.SelectCoverage_ReimbursementPercentagePanelTitle)
                {
                    UserDialogs.Alert(Strings.SelectCoverage_ReimbursementPercentagePanelBanner, null, null);
                }
                else if (contentString == Strings.SelectCoverage_WellnessRewardsPanelTitle)
                {
                    // The only branch here with its own title and button text. Its message is
                    // three strings joined with no separator between them.
                    UserDialogs.Alert(Strings.WellnessRewardsPopupDesc
                    + Strings.ReimbursableItems
                    + Strings.WellnessRewardsPopupPoints,
                    Strings.WellnessRewardsforRoutineCare,
                    Strings.GotIt);
                }
                else if (contentString == Strings.SelectCoverage_WhyDontISeeAllOptions)
                {
                    // Explains why not every option is offered; like the first three branches, it
                    // passes no title and no button text.
                    UserDialogs.Alert(Strings.SelectCoverage_WhyDontISeeAllOptionsPopUpText, null, null);
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "CustomizeCoverageViewModel", "HandleMakeToolTipCommand");
            }
        }

        ICommand _wellnessRewardsUnavailableToolTipCommand;
        public ICommand WellnessRewardsUnavailableToolTipCommand
        {
            get
            {
                if (_wellnessRewardsUnavailableToolTipCommand == null)
                    _wellnessRewardsUnavailableToolTipCommand = new Command(HandleWellnessRewardsUnavailableTipCommand, MakeToolTipCommandCanExecute);
                return _wellnessRewardsUnavailableToolTipCommand;
            }
        }

        /// <summary>
        /// Puts a blank line between the two messages. This command shares
        /// MakeToolTipCommandCanExecute with ToolTipCommand, so one flag governs both.
        /// </summary>
        async void HandleWellnessRewardsUnavailableTipCommand(object obj)
        {
            try
            {
                UserDialogs.Alert(Strings.WellnessRewardsUnavailableTalnoRen + Environment.NewLine + Environment.NewLine + Strings.WellnessRewardsUnavailableRenewal,
                    Strings.WellnessRewardsUnavailable, "Got it");

            }
            catch(Exception ex)
            {
                _logger.LogError(ex, "CustomizeCoverageViewModel", "HandleWellnessRewardsUnavailableTipCommand");
            }


        }

        bool MakeToolTipCommandCanExecute(object arg)
        {
            return _makeToolTipCommandCanExecute;
        }

        bool _makeCancelPopupCommandCanExecute = true;

        public ICommand CancelPopupCommand
        {
            get
            {
                if (_cancelPopupCommand == null)
                    _cancelPopupCommand = new Command(HandleCancelPopupCommand, MakeCancelPopupCommandCanExecute);
                return _cancelPopupCommand;
            }
        }

        void HandleCancelPopupCommand(object obj)
        {
            // Only hides the popup; no selection or saved coverage changes.
            IsWellnessRewardsPopupVisible = false;
        }

        /// <summary>
        /// Always returns true, so the cancel command is never disabled.
        /// </summary>
        bool MakeCancelPopupCommandCanExecute(object obj)
        {
            return true;
        }


        /// <summary>
        /// Stores the current choice and reloads. The save is awaited before InitializeViewModel
        /// starts, and exceptions from either call are not caught here; they reach the catch in
        /// whichever handler called this.
        /// </summary>
        async Task Recalculate()
        {
            

            // All four values and the flag are sent on every save, not only the one that just
            // changed, so the save always carries the whole current choice.
            var petCoverageData = new BraraRa.Models.ChangeCoverage.PetCoverageData
            {
                AnnualMax = _annualMaximum,
                Deductible = _deductible,
                Reimbursement = _reimbursementPercentage,
                Wellness = _wellness,
                RxOption = PrescriptionDrugCoverage
            };

            await ChangeCoverageManager.SavePetCoverage(petCoverageData, PetIndex);

           await InitializeViewModel();

        }

        /// <summary>
        /// Shows the wellness tooltip with an empty title and a close button.
        /// </summary>
        async void HandleWellnessRewardsDisplayTipCommand(object obj)
        {
            await UserDialogs.AlertAsync(Strings.SelectCoverage_WellnessRewardsToolTip,"",Strings.CLOSE);
        }

        /// <summary>
        /// The clicked flag makes taps that arrive while a review load is running return at once.
        /// IsBusy and the flag are reset after success and after a caught failure alike.
        /// </summary>
        async void HandleReviewNewCoverageCommand(object obj)
        {
            if (_reviewNewCoverageClicked)
                return;

            _reviewNewCoverageClicked = true;
            SetBusy(Strings.Loading);

            try
            {
                // ReviewCoverageViewModel is resolved and initialized off the UI thread with 0 and
                // null. A failure there or during navigation shows the default error dialog.
                var vm = await Task.Run(async () =>
                {
                    var vm = ServiceLocator.Current.GetInstance<ReviewCoverageViewModel>();
                    await vm.InitializeViewModel(0, null);

                    return vm;
                });

               await NavService.NavigateAsync<Pages.CustomizePolicy.ReviewNewCoveragePage, ReviewCoverageViewModel>(vm, true);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "CoverageConfirmationViewModel", "HandleReviewNewCoverageCommand");
                await UserDialogs.AlertAsync(Strings.DefaultError, Strings.Error, Strings.OK);
            }

            IsBusy = false;
            _reviewNewCoverageClicked = false;

        }

        ICommand _reimbursementSelectedCmd;

        public ICommand ReimbursementSelectedCommand
        {

            get
            {
                if (_reimbursementSelectedCmd == null)
                {
                    _reimbursementSelectedCmd = new Command(HandleSelectedCmd, SelectedCmdCanExecute);
                }
                return _reimbursementSelectedCmd;
            }
        }

        private bool _selectedCmdCanExecute = true;

        /// <summary>
        /// Reads the flag that HandleSelectedCmd lowers for as long as it runs.
        /// </summary>
        bool SelectedCmdCanExecute(object arg)
        {
            return _selectedCmdCanExecute;
        }

        /// <summary>
        /// Handles a tap in the annual maximum grid. It clears the old selection, marks the tapped
        /// item, stores its Value in _annualMaximum and saves through Recalculate, all inside
        /// Task.Run. The can-execute flag stays false for the whole run.
        /// </summary>
        async void HandleSelectedCmd(object item)
        {
            _selectedCmdCanExecute = false;
            SetBusy(Strings.Loading);

            try
            {
                await Task.Run(async () =>
                {
                    var seleteditem = item as CoverageAmountItemViewModel;

                    // break leaves only the inner loop, so in each row the first selected item
                    // found is cleared. With a single selection, that clears the previous choice.
                    foreach (var rowItems in ReimbursementLimitsRowData)
                    {
                        foreach (var value in rowItems)
                        {
                            if (value.IsSelected)
                            {
                                value.IsSelected = false;
                                break;
                            }
                        }
                    }

                    // The parameter is expected to be a grid item. Any other type makes the
                    // as-cast null, and this assignment then throws into the catch below, which
                    // logs and shows the default error; by then the old selection has already been
                    // cleared.
                    seleteditem.IsSelected = true;
                    // Set before Recalculate, because Recalculate reads this field for the save.
                    _annualMaximum = seleteditem.Value;

                    await Recalculate();

                });
                
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "CoverageConfirmationViewModel", "HandleSelectedCmd");
                await UserDialogs.AlertAsync(Strings.DefaultError, Strings.Error, Strings.OK);
            }


            // Reached after both success and a caught exception, so the busy overlay and the flag
            // are always restored.
            IsBusy = false;
            _selectedCmdCanExecute = true;
        }

        /// <summary>
        /// DeductibleSelectedCommand
        /// </summary>

        ICommand _deductibleSelectedCmd;

        public ICommand DeductibleSelectedCommand
        {

            get
            {
                if (_deductibleSelectedCmd == null)
                {
                    _deductibleSelectedCmd = new Command(HandleDeductibleSelectedCmd, DeductibleSelectedCmdCanExecute);
                }
                return _deductibleSelectedCmd;
            }
        }



        private bool _deductibleSelectedCmdCanExecute = true;

        bool DeductibleSelectedCmdCanExecute(object arg)
        {
            return _deductibleSelectedCmdCanExecute;
        }
        /// <summary>
        /// Same steps as HandleSelectedCmd, applied to the deductible grid and stored in
        /// _deductible. The busy text here is the recalculating message, and the flag is lowered
        /// after SetBusy rather than before.
        /// </summary>
        async void HandleDeductibleSelectedCmd(object item)
        {
            SetBusy(Strings.Recalculating);
            _deductibleSelectedCmdCanExecute = false;

            try
            {
                
                await Task.Run(async () =>
                {
                var seleteditem = item as CoverageAmountItemViewModel;

                foreach (var rowItems in DeductibleLimitsRowData)
                {
                    foreach (var value in rowItems)
                    {
                        if (value.IsSelected)
                        {
                            value.IsSelected = false;
                            break;
                        }
                    }
                }

                seleteditem.IsSelected = true;
                // Stored before Recalculate so that the save sends the new deductible.
                _deductible = seleteditem.Value;

                await Recalculate();

                });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "CoverageConfirmationViewModel", "HandleDeductibleSelectedCmd");
                await UserDialogs.AlertAsync(Strings.DefaultError, Strings.Error, Strings.OK);
            }



            // Restored after success or a caught failure alike.
            _deductibleSelectedCmdCanExecute = true;
            IsBusy = false;
        }

        /// <summary>
        /// WellnessSelectedCommand
        /// </summary>

        ICommand _wellnessSelectedCmd;

        public ICommand WellnessSelectedCommand
        {

            get
            {
                if (_wellnessSelectedCmd == null)
                {
                    _wellnessSelectedCmd = new Command(HandleWellnessSelectedCmd, WellnessSelectedCmdCanExecute);
                }
                return _wellnessSelectedCmd;
            }
        }

        private bool _wellnessSelectedCmdCanExecute = true;

        bool WellnessSelectedCmdCanExecute(object arg)
        {
            return _wellnessSelectedCmdCanExecute;
        }

        /// <summary>
        /// Same steps for the wellness grid. The tapped Value goes into _wellness, then all four
        /// choices are saved together.
        /// </summary>
        async void HandleWellnessSelectedCmd(object item)
        {
            _wellnessSelectedCmdCanExecute = false;
            SetBusy(Strings.Recalculating);

            try
            {

                await Task.Run(async () =>
                {
                    var seleteditem = item as CoverageAmountItemViewModel;

                    // Clears the first selected item in each row before marking the new one,
                    // leaving at most one wellness item selected in the usual case.
                    foreach (var rowItems in WellnessRewardsLimitsRowData)
                    {
                        foreach (var value in rowItems)
                        {
                            if (value.IsSelected)
                            {
                                value.IsSelected = false;
                                break;
                            }
                        }
                    }

                    seleteditem.IsSelected = true;
                    _wellness = seleteditem.Value;

                    await Recalculate();
                });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "CoverageConfirmationViewModel", "HandleWellnessSelectedCmd");
                await UserDialogs.AlertAsync(Strings.DefaultError, Strings.Error, Strings.OK);
            }

            IsBusy = false;
            _wellnessSelectedCmdCanExecute = true;
        }


        /// <summary>
        /// ReimbursementPercentageSelectedCommand
        /// </summary>

        ICommand _reimbursementPercentageSelectedCmd;

        public ICommand ReimbursementPercentageSelectedCommand
        {

            get
            {
                if (_reimbursementPercentageSelectedCmd == null)
                {
                    _reimbursementPercentageSelectedCmd = new Command(HandleReimbursementPercentageSelectedCmd,
                                                                    ReimbursementPercentageSelectedCmdCanExecute);
                }
                return _reimbursementPercentageSelectedCmd;
            }
        }

        private bool _reimbursementPercentageSelectedCmdCanExecute = true;

        bool ReimbursementPercentageSelectedCmdCanExecute(object arg)
        {
            return _reimbursementPercentageSelectedCmdCanExecute;
        }

        /// <summary>
        /// Same steps for the reimbursement percentage grid, storing the tapped Value in
        /// _reimbursementPercentage before the save.
        /// </summary>
        async void HandleReimbursementPercentageSelectedCmd(object item)
        {
            _reimbursementPercentageSelectedCmdCanExecute = false;
            SetBusy(Strings.Recalculating);

            try
            {
                await Task.Run(async () =>
                {
                    var seleteditem = item as CoverageAmountItemViewModel;

                    foreach (var rowItems in ReimbursementPercentageLimitsRowData)
                    {
                        foreach (var value in rowItems)
                        {
                            if (value.IsSelected)
                            {
                                value.IsSelected = false;
                                break;
                            }
                        }
                    }

                    seleteditem.IsSelected = true;
                    // Must precede Recalculate, which reads this field for the save.
                    _reimbursementPercentage = seleteditem.Value;

                    await Recalculate();

                });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "CoverageConfirmationViewModel", "HandleReimbursementPercentageSelectedCmd");
                await UserDialogs.AlertAsync(Strings.DefaultError, Strings.Error, Strings.OK);
            }


            IsBusy = false;
            _reimbursementPercentageSelectedCmdCanExecute = true;

        }

        /// <summary>
        /// Toggling PrescriptionDrugCoverage triggers a save and reload. Unlike the grid commands,
        /// nothing here blocks a second toggle while one is still running.
        /// </summary>
        async private void CustomizeCoverageViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only this property name triggers work; every other notification the class raises
            // passes through without effect.
            if (e.PropertyName == "PrescriptionDrugCoverage")
            {
                SetBusy(Strings.Recalculating);

                try
                {
                    // Recalculate runs off the UI thread, and the save sends the already updated
                    // PrescriptionDrugCoverage together with the four stored selections.
                    await Task.Run(async () =>
                   {
                       await Recalculate();
                   });
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex, "CustomizeCoverageViewModel", "CustomizeCoverageViewModel_PropertyChanged");
                    await UserDialogs.AlertAsync(Strings.DefaultError, Strings.Error, Strings.OK);
                }

                // Cleared after success or a caught failure, so the busy overlay does not stay up
                // after an error.
                IsBusy = false;
            }
        }
        #endregion
    }
}
