/*
 * Backs the add or edit pet form in the change-coverage flow. InitializeViewModel loads option
 * lists and the pet's current answers from IChangeCoverageManager, the form edits them through
 * paired boolean flags, pickers and validation objects, and the select-coverage command saves them
 * and opens the customize-policy page. Species, gender and spay/neuter are each held as two flags
 * pointing at index 0 or 1 of their value lists, so those lists must be loaded, with at least two
 * entries, before the string properties are read or set. Breed and age store only a key and
 * resolve it against the current option list on each read, and choosing a species rebuilds the
 * breed list from cached dog or cat breeds. Saving estimates a birth date from the age option,
 * runs on a background task and posts navigation back to the main thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Resources;
using lormevex.TalnoRen.Mobile.Pages.CustomizePolicy;
using lormevex.TalnoRen.Mobile.ViewModels.Coverage;
using lormevex.TalnoRen.Mobile.Validation;
using lormevex.TalnoRen.Service.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;
using CommonServiceLocator;
using lormevex.TalnoRen.Domain.Models;
using BraraRa.Models;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;

namespace lormevex.TalnoRen.Mobile.ViewModels.NewPetAdd
{
    /// <summary>
    /// Members used here without a declaration, such as Set, RaisePropertyChanged, SetBusy, IsBusy,
    /// NavService and CanExecuteCommands, are inherited from the base view model.
    /// </summary>
    public class NewPetViewModel : ChangeCoverageBaseViewModel
    {
        #region Private variables
        private readonly NumberStyles style = NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands;
        private readonly CultureInfo culture = CultureInfo.InvariantCulture;
        /// <summary>
        /// Source of both the form data and the save call; InitializeViewModel and
        /// HandleNewPetRequest are its only users in this class.
        /// </summary>
        private readonly IChangeCoverageManager _changeCoverageManager;

        private ICommand _species0Command;
        private ICommand _species1Command;
        private ICommand _gender0Command;
        private ICommand _gender1Command;
        private ICommand _spayedNeutered0Command;
        private ICommand _spayedNeutered1Command;
        private ICommand _selectCoverageBtnCmd;
        /// <summary>
        /// Re-entry guard for the select-coverage button: set before a save starts and cleared in
        /// HandleNewPetRequest's finally block, so repeated taps while a save runs are ignored.
        /// </summary>
        private bool _selectCoverageclicked;

        private string _petname;

        private List<ValidValue<string>> _speciesValues;
        private List<ValidValue<string>> _genderValues;
        private List<ValidValue<string>> _spayedNeuteredValues;
        private List<ValidValue<int>> _ageOptions;
        private ObservableCollection<ValidValue<string>> _breedOptions;
        /// <summary>
        /// Flattened dog and cat breed lists cached by InitializeViewModel; PopulateBreedList
        /// copies one of them into BreedOptions whenever the species changes, so they must be
        /// loaded before any species toggle.
        /// </summary>
        private List<ValidValue<string>> _dogBreedOptions;
        private List<ValidValue<string>> _catBreedOptions;

        /// <summary>
        /// Age option value currently chosen; Age resolves it against AgeOptions and
        /// HandleNewPetRequest turns it into an estimated birth date.
        /// </summary>
        private int _petage;
        private bool _vetVisitWithinLast12Months;
        private Species _species;
        private bool _speciesDog;
        private bool _speciesCat;

        private Sex _sex;
        private bool _sexMale;
        private bool _sexFemale;

        /// <summary>
        /// Each pair of flags mirrors two toggle buttons: flag 0 means the entry at index 0 of the
        /// matching values list is chosen, flag 1 the entry at index 1, and both false means no
        /// answer yet.
        /// </summary>
        private bool _species0;
        private bool _species1;

        private bool _gender0;
        private bool _gender1;

        private SpayedNeutered _spayedNeutered;
        private bool _spayedNeuteredNo;
        private bool _spayedNeuteredYes;

        private bool _spayedNeutered0;
        private bool _spayedNeutered1;

        /// <summary>
        /// Key of the selected breed, the breed id as text; an empty string marks the placeholder
        /// entry.
        /// </summary>
        private string _breed;

        private bool _makeCallCommandCanExecute = true;
        private VetVisit _vetVisit;
        public ICommand _vetVisitNoCommand;
        public ICommand _vetVisitYesCommand;

        private bool _vetVisitNo;
        private bool _vetVisitYes;
        /// <summary>
        /// Null when the server sent DateTime.MinValue; every save overwrites it with an estimate
        /// from the age.
        /// </summary>
        private DateTime? _dateOfBirth;
        private readonly ILogger _logger;
        private bool _over15;
        private ICommand _callCommand;

        /// <summary>
        /// Position of the pet in the change-coverage request; sent on both the load and the save
        /// call and passed on to the customize-coverage view model.
        /// </summary>
        public int PetIndex { get; set; }
        #endregion

        #region Public Methods
        public NewPetViewModel(IChangeCoverageManager changeCoverageManager, ILogger logger)
        {
            _logger = logger;
            _changeCoverageManager = changeCoverageManager;
            Id = "-1";

            // Lists start empty so bindings have something to show before InitializeViewModel
            // fills them; the Species, Gender and SpayedNeutered accessors need two entries, so
            // they can only be used after that load. Ages is a fixed list apart from AgeOptions,
            // which Age and Validate use.
            Ages = new List<int> { 1, 2, 3, 4, 5, 6 };
            AgeOptions = new List<ValidValue<int>>();
            BreedOptions = new ObservableCollection<ValidValue<string>>();
            GenderValues = new List<ValidValue<string>>();
            SpayedNeuteredValues = new List<ValidValue<string>>();
            SpeciesValues = new List<ValidValue<string>>();

            // Rules are built once here; Validate reuses them on every submit.
            CreateValidations();
        }

        /// <summary>
        /// A refresh reloads the page with default arguments: not adding a pet and keeping the
        /// PetIndex already held.
        /// </summary>
        protected override async Task RefreshViewModel()
        {
            await InitializeViewModel();
        }

        /// <summary>
        /// When data is supplied the server call is skipped; otherwise it is fetched for addPet and
        /// the current PetIndex. Value lists must be assigned before Name, Gender, SpayedNeutered
        /// and Species, because those setters compare against index 0 and 1 of them.
        /// </summary>
        public async Task InitializeViewModel(bool addPet = false, int? petIndex = null, GetChangeCoveragePetInformationResponse data = null)
        {
            // A given index is stored first so the fetch below uses it; the response's PetIndex
            // then replaces it either way.
            if (petIndex.HasValue)
            {
                PetIndex = petIndex.Value;
            }

            if (data == null)
            {
                data = await _changeCoverageManager.GetPetInformationPageDetails(
                    new GetChangeCoveragePetInformationRequest
                    {
                        AddPet = addPet,
                        PetIndex = PetIndex
                    });
            }

            // Dictionary keys become the stored values and dictionary values the display text,
            // except for ages, whose keys are the labels and whose values are the numeric age.
            SpeciesValues = data.SpeciesValidValues.Select(a => new ValidValue<string> { DisplayText = a.Value, Value = a.Key }).ToList();
            GenderValues = data.GenderValidValues.Select(a => new ValidValue<string> { DisplayText = a.Value, Value = a.Key }).ToList();
            SpayedNeuteredValues = data.SpayNeuterValidValues.Select(a => new ValidValue<string> { DisplayText = a.Value, Value = a.Key }).ToList();
            AgeOptions = data.AgeOptions.Select(a => new ValidValue<int> { DisplayText = a.Key, Value = a.Value }).ToList();

            _dogBreedOptions = new List<ValidValue<string>>();
            // Breeds arrive in groups; only each group's children are kept, concatenated in group
            // order, with the numeric id turned into text so it can match the breed key sent by
            // the server.
            foreach (var breedGroup in data.DogBreeds)
            {
                _dogBreedOptions = _dogBreedOptions.Concat(breedGroup.children.Select(a => new ValidValue<string>
                {
                    DisplayText = a.name,
                    Value = a.id.ToString()
                }).ToList()).ToList();
            }

            _catBreedOptions = new List<ValidValue<string>>();
            foreach (var breedGroup in data.CatBreeds)
            {
                _catBreedOptions = _catBreedOptions.Concat(breedGroup.children.Select(a => new ValidValue<string>
                {
                    DisplayText = a.name,
                    Value = a.id.ToString()
                }).ToList()).ToList();
            }

            // The Gender, SpayedNeutered and Species setters only flip the private flags and raise
            // no change notifications for the flag properties.
            Name = data.PetName;
            Gender = data.Gender;
            SpayedNeutered = data.SpayNeuter;
            Species = data.Species;
            PetIndex = data.PetIndex;
            // DateTime.MinValue is read as no birth date.
            _dateOfBirth = data.DateOfBirth == DateTime.MinValue ? null : (DateTime?)data.DateOfBirth;

            // Three cases: no species gives a one-entry list holding the species placeholder; a
            // species without a breed builds the list through PopulateBreedList; a species with a
            // breed looks that key up and falls back to the default placeholder when it is not
            // listed.
            if (string.IsNullOrWhiteSpace(Species))
            {
                Breed = new ValidValue<string>
                {
                    DisplayText = Strings.EditPet_SelectBreedPlaceHolderSpecies,
                    Value = ""
                };
                BreedOptions = new ObservableCollection<ValidValue<string>>
                {
                    new ValidValue<string>
                    {
                        DisplayText = Strings.EditPet_SelectBreedPlaceHolderSpecies,
                        Value = ""
                    }
                };
            }
            else if (string.IsNullOrWhiteSpace(data.Breed))
            {
                PopulateBreedList();
            }
            else
            {
                // Any species other than dog, ignoring case, gets the cat list.
                BreedOptions = string.Equals(data.Species, "dog", StringComparison.InvariantCultureIgnoreCase)
                    ? new ObservableCollection<ValidValue<string>>(_dogBreedOptions)
                    : new ObservableCollection<ValidValue<string>>(_catBreedOptions);

                var currentBreed = BreedOptions.FirstOrDefault(a => a.Value == data.Breed);
                if (currentBreed == null)
                {
                    Breed = new ValidValue<string>
                    {
                        DisplayText = Strings.EditPet_SelectBreedPlaceHolderDefault,
                        Value = ""
                    };
                    // The placeholder's empty value is what the Breed getter matches, and it fails
                    // the breed rule in Validate, so a real breed must be picked before saving.
                    BreedOptions.Insert(0,
                    new ValidValue<string>
                    {
                        DisplayText = Strings.EditPet_SelectBreedPlaceHolderDefault,
                        Value = ""
                    });
                }
                else
                {
                    Breed = currentBreed;
                }
            }

            // First throws if no age option carries the server's age, so the age list and the
            // pet's age must agree.
            Age = AgeOptions.First(a => a.Value == data.Age);
        }

        #endregion

        #region Public Properties
        public int CurrentNumber => 1;
        public string Id { get; set; }
        public string Name
        {
            get => _petname;
            set => Set(() => Name, ref _petname, value);
        }

        public List<ValidValue<string>> SpeciesValues
        {
            get => _speciesValues;
            set => Set(() => SpeciesValues, ref _speciesValues, value);
        }

        public List<ValidValue<string>> GenderValues
        {
            get => _genderValues;
            set => Set(() => GenderValues, ref _genderValues, value);
        }

        public List<ValidValue<string>> SpayedNeuteredValues
        {
            get => _spayedNeuteredValues;
            set => Set(() => SpayedNeuteredValues, ref _spayedNeuteredValues, value);
        }

        public List<ValidValue<int>> AgeOptions
        {
            get => _ageOptions;
            set => Set(() => AgeOptions, ref _ageOptions, value);
        }

        public ObservableCollection<ValidValue<string>> BreedOptions
        {
            get => _breedOptions;
            set => Set(() => BreedOptions, ref _breedOptions, value);
        }

        /// <summary>
        /// Returns the key at index 0 when its flag is set, else the key at index 1, else null.
        /// Setting a value that matches neither key clears both flags.
        /// </summary>
        public string Species
        {
            get
            {
                if (_species0) return _speciesValues[0].Value;
                return _species1 ? _speciesValues[1].Value : null;
            }

            set
            {
                _species0 = value == _speciesValues[0].Value;
                _species1 = value == _speciesValues[1].Value;
            }
        }

        /// <summary>
        /// Same two-flag scheme as Species, over GenderValues.
        /// </summary>
        public string Gender
        {
            get
            {
                if (_gender0) return _genderValues[0].Value;
                return _gender1 ? _genderValues[1].Value : null;
            }

            set
            {
                _gender0 = value == _genderValues[0].Value;
                _gender1 = value == _genderValues[1].Value;
            }
        }

        /// <summary>
        /// Same two-flag scheme as Species, over SpayedNeuteredValues.
        /// </summary>
        public string SpayedNeutered
        {
            get
            {
                if (_spayedNeutered0) return _spayedNeuteredValues[0].Value;
                return _spayedNeutered1 ? _spayedNeuteredValues[1].Value : null;
            }

            set
            {
                _spayedNeutered0 = value == _spayedNeuteredValues[0].Value;
                _spayedNeutered1 = value == _spayedNeuteredValues[1].Value;
            }
        }

        /// <summary>
        /// Commands are created on first read and reused, so every binding gets the same instance.
        /// </summary>
        public ICommand Species0Command
        {
            get
            {
                _species0Command ??= new Command(HandleSpecies0Command);
                return _species0Command;
            }
        }

        public ICommand Species1Command
        {
            get
            {
                _species1Command ??= new Command(HandleSpecies1Command);
                return _species1Command;
            }
        }

        public ICommand Gender0Command
        {
            get
            {
                _gender0Command ??= new Command(HandleGender0Command);
                return _gender0Command;
            }
        }

        public ICommand Gender1Command
        {
            get
            {
                _gender1Command ??= new Command(HandleGender1Command);
                return _gender1Command;
            }
        }

        public ICommand SpayedNeutered0Command
        {
            get
            {
                _spayedNeutered0Command ??= new Command(HandleSpayedNeutered0Command);
                return _spayedNeutered0Command;
            }
        }

        public ICommand SpayedNeutered1Command
        {
            get
            {
                _spayedNeutered1Command ??= new Command(HandleSpayedNeutered1Command);
                return _spayedNeutered1Command;
            }
        }

        /// <summary>
        /// If both species flags are on, flag 1 is cleared so only species 0 stays chosen; the
        /// breed list is rebuilt in every case, since Species may have changed.
        /// </summary>
        private void HandleSpecies0Command(object obj)
        {
            if (_species0 && _species1)
            {
                _species1 = false;
                RaisePropertyChanged(nameof(Species1));
            }
            PopulateBreedList();
        }

        /// <summary>
        /// Mirror of the species-0 handler: species 1 wins and flag 0 is cleared.
        /// </summary>
        private void HandleSpecies1Command(object obj)
        {
            if (_species1 && _species0)
            {
                _species0 = false;
                RaisePropertyChanged(nameof(Species0));
            }
            PopulateBreedList();
        }

        /// <summary>
        /// Same one-of-two rule for gender, with no list to rebuild.
        /// </summary>
        private void HandleGender0Command(object obj)
        {
            if (_gender0 && _gender1)
            {
                _gender1 = false;
                RaisePropertyChanged(nameof(Gender1));
            }
        }

        private void HandleGender1Command(object obj)
        {
            if (_gender1 && _gender0)
            {
                _gender0 = false;
                RaisePropertyChanged(nameof(Gender0));
            }
        }
        /// <summary>
        /// Same one-of-two rule for spayed or neutered.
        /// </summary>
        private void HandleSpayedNeutered0Command(object obj)
        {
            if (_spayedNeutered0 && _spayedNeutered1)
            {
                _spayedNeutered1 = false;
                RaisePropertyChanged(nameof(SpayedNeutered1));
            }
        }

        private void HandleSpayedNeutered1Command(object obj)
        {
            if (_spayedNeutered1 && _spayedNeutered0)
            {
                _spayedNeutered0 = false;
                RaisePropertyChanged(() => SpayedNeutered0);
            }
        }

        public bool Species0
        {
            get => _species0;
            set
            {
                // if the value has changed then set it and notify
                if (_species0 != value)
                {
                    _species0 = value;
                    RaisePropertyChanged(nameof(Species0));
                }
            }
        }

        public bool Species1
        {
            get => _species1;
            set
            {
                // if the value has changed then set it and notify
                if (_species1 != value)
                {
                    _species1 = value;
                    RaisePropertyChanged(nameof(Species1));
                }
            }
        }

        public bool Gender0
        {
            get => _gender0;
            set
            {
                // if the value has changed then set it and notify
                if (_gender0 != value)
                {
                    _gender0 = value;
                    RaisePropertyChanged(nameof(Gender0));
                }
            }
        }

        public bool Gender1
        {
            get => _gender1;
            set
            {
                // if the value has changed then set it and notify
                if (_gender1 != value)
                {
                    _gender1 = value;
                    RaisePropertyChanged(nameof(Gender1));
                }
            }
        }

        public bool SpayedNeutered0
        {
            get => _spayedNeutered0;
            set
            {
                // if the value has changed then set it and notify
                if (_spayedNeutered0 != value)
                {
                    _spayedNeutered0 = value;
                    RaisePropertyChanged(nameof(SpayedNeutered0));
                }
            }
        }

        public bool SpayedNeutered1
        {
            get => _spayedNeutered1;
            set
            {
                // if the value has changed then set it and notify
                if (_spayedNeutered1 != value)
                {
                    _spayedNeutered1 = value;
                    RaisePropertyChanged(nameof(SpayedNeutered1));
                }
            }
        }

        /// <summary>
        /// Reads resolve _petage against the current AgeOptions and give null when it is not
        /// listed; a null set is ignored. Over15 is true only for ages above 16: 16 gives false, 17
        /// gives true, and a true Over15 makes the select-coverage command stop before saving.
        /// </summary>
        public ValidValue<int> Age
        {
            get => AgeOptions.FirstOrDefault(a => a.Value == _petage);
            set
            {
                if (value == null) return;
                _petage = value.Value;
                Over15 = value.Value > 16;
                RaisePropertyChanged(nameof(Age));
            }
        }

        /// <summary>
        /// Stores only the key and resolves it against BreedOptions on each read, so replacing
        /// BreedOptions can turn Breed null or to another entry with the same key without any set.
        /// A null set is ignored.
        /// </summary>
        public ValidValue<string> Breed
        {
            get => BreedOptions.FirstOrDefault(a => a.Value == _breed);
            set
            {
                if (value == null) return;
                _breed = value.Value;
                RaisePropertyChanged(nameof(Breed));
            }
        }

        public bool Over15
        {
            get => _over15;
            set
            {
                // if the value has changed then set it and notify
                if (_over15 != value)
                {
                    _over15 = value;
                    RaisePropertyChanged(nameof(Over15));
                }
            }
        }


        /// <summary>
        /// Yes wins when both flags are on; neither gives VetVisit.None. Setting writes both flags
        /// through their properties, so each raises its own change notification.
        /// </summary>
        public VetVisit VetVisit
        {
            get
            {
                if (_vetVisitYes) return VetVisit.Yes;
                return _vetVisitNo ? VetVisit.No : VetVisit.None;
            }
            set
            {
                _vetVisit = value;
                VetVisitYes = value == VetVisit.Yes;
                VetVisitNo = value == VetVisit.No;
            }
        }

        /// <summary>
        /// Raises a change notification on every set, even when the value is unchanged.
        /// </summary>
        public bool VetVisitWithinLast12Months
        {
            get => _vetVisitWithinLast12Months;
            set
            {
                _vetVisitWithinLast12Months = value;
                RaisePropertyChanged(nameof(VetVisitWithinLast12Months));
            }
        }

        public List<int> Ages { get; set; }
        public bool VetVisitYes
        {
            get => _vetVisitYes;
            set { if (_vetVisitYes != value) { _vetVisitYes = value; RaisePropertyChanged(nameof(VetVisitYes)); } }
        }

        public bool VetVisitNo
        {
            get => _vetVisitNo;
            set { if (_vetVisitNo != value) { _vetVisitNo = value; RaisePropertyChanged(nameof(VetVisitNo)); } }
        }
        public ValidationObject<string> NameValidation { get; set; }
        public ValidationObject<string> SpeciesValidation { get; set; }

        public ValidationObject<string> BreedValidation { get; set; }
        public ValidationObject<string> GenderValidation { get; set; }
        public ValidationObject<string> SpayNeuteredValidation { get; set; }
        public ValidationObject<int> AgeValidation { get; set; }

        /// <summary>
        /// Replaced as a new list rather than changed in place; the code raises its change
        /// notification by hand.
        /// </summary>
        public List<string> ErrorMessages { get; set; }

        #endregion

        #region Vet Visit Commands

        public ICommand VetVisitYesCommand
        {
            get
            {
                _vetVisitYesCommand ??= new Command(HandleVetVisitYesCommand, VetVisitYesCommandCanExecute);
                return _vetVisitYesCommand;
            }
        }

        /// <summary>
        /// Both vet-visit buttons are enabled exactly when the inherited CanExecuteCommands is
        /// true.
        /// </summary>
        private bool VetVisitYesCommandCanExecute(object arg)
        {
            return CanExecuteCommands;
        }

        public ICommand VetVisitNoCommand
        {
            get
            {
                _vetVisitNoCommand ??= new Command(HandleVetVisitNoCommand, VetVisitNoCommandCanExecute);
                return _vetVisitNoCommand;
            }
        }

        private bool VetVisitNoCommandCanExecute(object arg)
        {
            return CanExecuteCommands;
        }

        /// <summary>
        /// Switches from No to Yes only when No was on; otherwise the flags stay as they are. A
        /// change is raised for VetVisitNo every time, but none for VetVisitYes.
        /// </summary>
        private void HandleVetVisitYesCommand(object obj)
        {
            if (_vetVisitNo)
            {
                _vetVisitYes = true;
                _vetVisitNo = false;
            }
            RaisePropertyChanged(() => VetVisitNo);
        }

        /// <summary>
        /// Mirror of the Yes handler: switches Yes to No only when Yes was on, then raises the
        /// change for VetVisitYes.
        /// </summary>
        private void HandleVetVisitNoCommand(object obj)
        {
            if (_vetVisitYes)
            {
                _vetVisitYes = false;
                _vetVisitNo = true;
            }
            RaisePropertyChanged(() => VetVisitYes);
        }

        #endregion

        #region Select Coverage
        public ICommand SelectCoverageCommand
        {
            get
            {
                _selectCoverageBtnCmd ??= new Command(HandleSelectCoverageCommand);
                return _selectCoverageBtnCmd;
            }
        }

        /// <summary>
        /// Ignores taps while a save runs, then needs every validation rule to pass and Over15 to
        /// be false; the Over15 case returns without setting any message.
        /// </summary>
        private void HandleSelectCoverageCommand(object obj)
        {
            if (_selectCoverageclicked) return;
            if (!Validate()) return;

            if (Over15) return;
            // The guard is set before the save starts; HandleNewPetRequest clears it in its
            // finally block, and the catch below clears it if the call itself throws.
            _selectCoverageclicked = true;
            try
            {
                HandleNewPetRequest();
            }
            catch (Exception e)
            {
                Logger.LogError(e, nameof(NewPetViewModel), nameof(HandleSelectCoverageCommand));
                ErrorMessages = new List<string> { Strings.DefaultError };
                _selectCoverageclicked = false;
            }
        }

        /// <summary>
        /// Shows the busy state, then on a background task estimates a birth date, saves the pet
        /// and either opens the customize-coverage page or shows the server's errors. Any exception
        /// is logged and turned into the default error; the finally block clears the busy state and
        /// the re-entry guard.
        /// </summary>
        private async void HandleNewPetRequest()
        {
            try
            {
            SetBusy(Strings.Loading);

            await Task.Run(async () =>
                {
                    // Birth date is estimated from the age option and today's date. Age 5: the
                    // 15th of this month, moved back 3 years and then 6 months, so about three and
                    // a half years ago. Age 3 gives a year and a half ago, age 2 the 15th six
                    // months back, age 1 today, and any other value no date.
                    var temp = DateTime.Now.Date;
                    if (_petage >= 3)
                    {
                        temp = new DateTime(temp.Year, temp.Month, 15);
                        temp = temp.AddYears((_petage - 2) * -1);
                        temp = temp.AddMonths(-6);
                        _dateOfBirth = temp;
                    }
                    else if (_petage == 2)
                    {
                        temp = new DateTime(temp.Year, temp.Month, 15);
                        temp = temp.AddMonths(-6);
                        _dateOfBirth = temp;
                    }
                    else if (_petage == 1)
                    {
                        _dateOfBirth = temp;
                    }
                    else
                    {
                        _dateOfBirth = null;
                    }

                    // No birth date is sent as DateTime.MinValue, the same value
                    // InitializeViewModel reads as none.
                    var errorMessages = await _changeCoverageManager.SavePetInformationDetails(
                        new SaveChangeCoveragePetInformationRequest
                        {
                            Breed = _breed,
                            DateOfBirth = _dateOfBirth ?? DateTime.MinValue,
                            Gender = Gender,
                            PetIndex = PetIndex,
                            PetName = _petname,
                            SpayNeuter = SpayedNeutered,
                            Species = Species
                        });

                    // A null or empty error list means the save succeeded.
                    if (errorMessages == null || errorMessages.Count < 1)
                    {
                        ErrorMessages = new List<string>();
                        RaisePropertyChanged(() => ErrorMessages);

                        // The next page and its view model come from the service locator; the
                        // model is loaded for this pet before the page is bound to it.
                        var model = ServiceLocator.Current.GetInstance<CustomizeCoverageViewModel>();
                        await model.InitializeViewModel(new int?(PetIndex));
                        var page = ServiceLocator.Current.GetInstance<CustomizePolicyPage>();
                        page.BindingContext = model;

                        // Navigation touches the UI, so it is posted to the main thread instead of
                        // running on the worker; it is not awaited, so the finally block below can
                        // run before navigation ends.
                        MainThread.BeginInvokeOnMainThread(async () =>
                        {
                            await NavService
                                .NavigateAsync<CustomizePolicyPage, CustomizeCoverageViewModel>(
                                    page, model,
                                    true);
                        });
                    }
                    else
                    {
                        // Server errors are copied into a fresh list and announced in one change
                        // notification.
                        ErrorMessages = new List<string>();
                        foreach (var error in errorMessages)
                        {
                            ErrorMessages.Add(error);
                        }

                        RaisePropertyChanged(() => ErrorMessages);
                    }
                });

            }
            catch (Exception e)
            {
                Logger.LogError(e, nameof(NewPetViewModel), nameof(HandleNewPetRequest));
                ErrorMessages = new List<string> { Strings.DefaultError };
                RaisePropertyChanged(() => ErrorMessages);
            }
            finally
            {
                // Runs after the background task finishes or throws, enabling the button for
                // another try.
                IsBusy = false;
                _selectCoverageclicked = false;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Called on load and on every species toggle. A breed that also exists in the new species
        /// list stays selected. Otherwise a placeholder with an empty value is inserted at the top and
        /// selected.
        /// </summary>
        private void PopulateBreedList()
        {
            // No species: the list holds only the species placeholder, which is also selected.
            if (string.IsNullOrWhiteSpace(Species))
            {
                Breed = new ValidValue<string>
                {
                    DisplayText = Strings.EditPet_SelectBreedPlaceHolderSpecies,
                    Value = ""
                };
                BreedOptions = new ObservableCollection<ValidValue<string>>
                {
                    new ValidValue<string>
                    {
                        DisplayText = Strings.EditPet_SelectBreedPlaceHolderSpecies,
                        Value = ""
                    }
                };
            }
            else
            {
                // The cached list is copied into a new collection, so inserting a placeholder
                // below leaves the cache unchanged.
                BreedOptions = string.Equals(Species, "dog", StringComparison.InvariantCultureIgnoreCase)
                    ? new ObservableCollection<ValidValue<string>>(_dogBreedOptions)
                    : new ObservableCollection<ValidValue<string>>(_catBreedOptions);

                ValidValue<string> currentBreed = null;
                // Breed is read after BreedOptions was replaced, so it is null when the stored key
                // is not in the new species list; a found key leaves _breed unchanged and stays
                // selected.
                if (Breed != null)
                {
                    currentBreed = BreedOptions.FirstOrDefault(a => a.Value == Breed.Value);
                }
                if (currentBreed == null)
                {
                    // The placeholder is inserted before Breed is set, so when Breed raises its
                    // change the getter already finds the empty-value entry.
                    BreedOptions.Insert(0,
                        new ValidValue<string>
                        {
                            DisplayText = Strings.EditPet_SelectBreedPlaceHolderDefault,
                            Value = ""
                        });
                    Breed = new ValidValue<string>
                    {
                        DisplayText = Strings.EditPet_SelectBreedPlaceHolderDefault,
                        Value = ""
                    };
                }
            }
        }

        /// <summary>
        /// Builds one validation object per field with a single rule each; the messages are fixed
        /// English text rather than resource strings.
        /// </summary>
        private void CreateValidations()
        {
            NameValidation = new ValidationObject<string>();
            SpeciesValidation = new ValidationObject<string>();
            BreedValidation = new ValidationObject<string>();
            GenderValidation = new ValidationObject<string>();
            SpayNeuteredValidation = new ValidationObject<string>();
            AgeValidation = new ValidationObject<int>();
            NameValidation.Rules.Add(new StringIsNotNullOrWhitespaceRule
            {
                ValidationMessage = "Please enter your pet's name."
            });
            SpeciesValidation.Rules.Add(new StringIsNotNullOrWhitespaceRule
            {
                ValidationMessage = "Please enter your pet's species."
            });
            BreedValidation.Rules.Add(new StringIsNotNullOrWhitespaceRule
            {
                ValidationMessage = "Please select your pet's breed."
            });
            GenderValidation.Rules.Add(new StringIsNotNullOrWhitespaceRule
            {
                ValidationMessage = "Please enter your pet's gender."
            });

            SpayNeuteredValidation.Rules.Add(new StringIsNotNullOrWhitespaceRule
            {
                ValidationMessage = "Please tell us if your pet is spayed or neutered."
            });
            // Age must fall between 1 and 20 by the rule's own bounds check.
            AgeValidation.Rules.Add(new IntLessThanGreaterThanRule
            {
                Maximum = 20,
                Minimum = 1,
                ValidationMessage = "Please select your pet's age."
            });
        }

        /// <summary>
        /// Uses &amp; rather than &amp;&amp; so every rule runs and each field shows its own
        /// message even after an earlier one fails. Age and Breed must resolve to entries in their
        /// lists, since their Value is read directly; the breed placeholder's empty value fails the
        /// breed rule.
        /// </summary>
        private bool Validate()
        {
            bool validated = true;
            validated = NameValidation.Validate(Name);
            validated = SpeciesValidation.Validate(Species) & validated;
            validated = SpayNeuteredValidation.Validate(SpayedNeutered) & validated;
            validated = AgeValidation.Validate(Age.Value) & validated;
            validated = BreedValidation.Validate(Breed.Value) & validated;
            validated = GenderValidation.Validate(Gender) & validated;
            return validated;
        }
        #endregion

        #region Call Command

        public ICommand CallCommand
        {
            get
            {
                _callCommand ??= new Command(HandleMakeCallCommand, MakeCallCommandCanExecute);
                return _callCommand;
            }
        }

        /// <summary>
        /// Takes the command parameter as the phone number and hands a tel: URI to the platform; a
        /// non-string parameter becomes null and gives a bare tel: URI. Any failure is logged and
        /// otherwise ignored.
        /// </summary>
        private void HandleMakeCallCommand(object obj)
        {
            try
            {
                string telephone = obj as string;
                Device.OpenUri(new Uri($"tel:{telephone}"));
            }
            catch (Exception e)
            {
                _logger.LogError(e, nameof(NewPetViewModel), nameof(HandleMakeCallCommand));
            }
        }

        /// <summary>
        /// Returns the flag, which starts true and is not changed in this class.
        /// </summary>
        private bool MakeCallCommandCanExecute(object arg)
        {
            return _makeCallCommandCanExecute;
        }

        #endregion
    }
}
