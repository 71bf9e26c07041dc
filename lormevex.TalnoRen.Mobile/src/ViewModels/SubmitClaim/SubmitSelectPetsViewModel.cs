/*
 * Runs the claim step where the user picks which of their pets a claim covers. InitializeViewModel
 * loads the pets, then restores any pets the session already marks as selected, so the tick marks
 * and SelectedPets agree. SelectPetBtnCmd toggles one pet and keeps SelectedPets in step with each
 * pet's IsSelected flag. AddDiagnosisBtnCmd writes the selection back into the session and opens
 * the diagnosis step with it, and BackButtonCmd returns to the upload step. InitializeViewModel
 * has to finish before any command runs, because the handlers read Pets, SelectedPets and
 * SessionData.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using CommonServiceLocator;
using BraraRa.Models.SubmitAClaim;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.Pages;
using lormevex.TalnoRen.Mobile.Pages.SubmitClaim;
using lormevex.TalnoRen.Service.Managers;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.SubmitClaim
{
    public class SubmitSelectPetsViewModel : SubmitAClaimBaseViewModel
    {
        /// <summary>
        /// Dialog service used for the tooltip text and the "select a pet" prompt.
        /// </summary>
        private readonly IUserDialogs _userDialogs;

        private readonly PetsManager _petsManager;



        /// <summary>
        /// Session state for the whole submit flow; InitializeViewModel sets it and
        /// AddDiagnosisBtnCmd passes it on.
        /// </summary>
        private SubmitAClaimSessionData _sessionData;

        private ICommand _toolTipCmd;
        private ICommand _selectPetBtnCmd;
        private ICommand _addDiagnosisBtnCmd;
        private ObservableCollection<MyPet> _pets;
        private ObservableCollection<MyPet> _selectedPets;
        private ICommand _backButtonCmd;

        public SubmitSelectPetsViewModel(IUserDialogs userDialogs, PetsManager petsManager)
        {
            _userDialogs = userDialogs;

            _petsManager = petsManager;
        }



        /// <summary>
        /// With no session passed, the current one is fetched from SubmitAClaimManager. Selection
        /// is restored by matching each selected session pet's PetId, as a string, against the Id
        /// of the loaded pets. For example, a session pet with PetId 7 matches the loaded pet whose
        /// Id is "7". Session pets with no loaded match are skipped.
        /// </summary>
        public async Task InitializeViewModel(SubmitAClaimSessionData session = null)
        {
            if (session == null)
            {
                session = await SubmitAClaimManager.GetSession();
            }
            // Pets is replaced on every call, so selection flags are always set on freshly loaded
            // objects.
            Pets = await _petsManager.GetBasicMyPets(false);
            // Starts from an empty selection so that a repeated initialization keeps no pets from
            // an earlier run.
            SelectedPets = new ObservableCollection<MyPet>();
            var begunPets = session.PetDetails.Where(p => p.IsSelected).ToList();
            if (begunPets.Count > 0)
            {
                foreach (var pet in begunPets)
                {
                    // Ids are compared as strings because the session stores PetId as a different
                    // type than MyPet.Id.
                    var matching = Pets.FirstOrDefault(s => s.Id == pet.PetId.ToString());

                    if (matching != null)
                    {
                        // The same object is flagged and added, so a later toggle in
                        // HandleSelectPetBtnCmd removes exactly this entry from SelectedPets.
                        matching.IsSelected = true;
                        SelectedPets.Add(matching);
                    }
                }
            }
            // Assigned last, after Pets and SelectedPets are ready.
            SessionData = session;
        }


        public SubmitAClaimSessionData SessionData
        {
            get => _sessionData;
            set => Set(nameof(SessionData), ref _sessionData, value);
        }

        /// <summary>
        /// Created on first read and cached, so bindings always get the same command instance.
        /// </summary>
        public ICommand ToolTipCmd
        {
            get
            {
                if (_toolTipCmd == null)
                {
                    _toolTipCmd = new Command(HandleToolTipCmd);
                }
                return _toolTipCmd;
            }
        }

        /// <summary>
        /// Shows an alert explaining why a pet may be missing from the list. Commands stay disabled
        /// and the busy state stays shown until the alert is dismissed.
        /// </summary>
        private async void HandleToolTipCmd(object obj)
        {
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);
            try
            {
                await _userDialogs.AlertAsync("If your pet isn't listed here, they may not have been included on your policy at the invoice date. If you have questions, please email us at claims@insurer.example.");
            }
            catch (Exception e)
            {
                Logger.LogError(e, nameof(SubmitSelectPetsViewModel), nameof(HandleToolTipCmd));
                await UserDialogs.AlertAsync(Strings.DefaultError, Strings.Error, Strings.OK);
            }
            CanExecuteCommands = true;
            IsBusy = false;
        }

        public ICommand SelectPetBtnCmd
        {
            get
            {
                if (_selectPetBtnCmd == null)
                {
                    _selectPetBtnCmd = new Command(HandleSelectPetBtnCmd);
                }
                return _selectPetBtnCmd;
            }
        }

        /// <summary>
        /// The command parameter is the tapped MyPet. Flipping its flag and then adding or removing
        /// it keeps SelectedPets holding exactly the pets whose IsSelected is true.
        /// </summary>
        private async void HandleSelectPetBtnCmd(object obj)
        {
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);
            try
            {
                var pet = obj as MyPet;
                pet.IsSelected = !pet.IsSelected;

                if (pet.IsSelected)
                    SelectedPets.Add(pet);
                else
                    SelectedPets.Remove(pet);
            }
            catch (Exception e)
            {
                Logger.LogError(e, nameof(SubmitSelectPetsViewModel), nameof(HandleSelectPetBtnCmd));
                await UserDialogs.AlertAsync(Strings.DefaultError, Strings.Error, Strings.OK);
            }
            CanExecuteCommands = true;
            IsBusy = false;
        }

        public ICommand AddDiagnosisBtnCmd
        {
            get
            {
                if (_addDiagnosisBtnCmd == null)
                {
                    _addDiagnosisBtnCmd = new Command(HandleAddDiagnosisBtnCmd);
                }
                return _addDiagnosisBtnCmd;
            }
        }


        /// <summary>
        /// Needs at least one selected pet. With none, it only shows a prompt and stays on this
        /// page.
        /// </summary>
        private async void HandleAddDiagnosisBtnCmd(object obj)
        {
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);
            var selectedPets = SelectedPets;

            try
            {
                if (selectedPets.Count == 0)
                {
                    await _userDialogs.AlertAsync("Please select a pet.");
                }
                else
                {

                    // Stores the selection in SessionData and returns the session's pet entries,
                    // which the diagnosis step receives together with the selected pets.
                    var sessionPets = SubmitAClaimManager.UpdateSessionPets(selectedPets, SessionData);

                    // Resolves the diagnosis view model and page and binds them on a background
                    // task, then navigates after the await.
                    var diagnosisPage = await Task.Run(() =>
                    {
                        var vm = ServiceLocator.Current.GetInstance<SubmitSelectDiagnosisViewModel>();
                        vm.InitializeViewModel(selectedPets, sessionPets);
                        var p = ServiceLocator.Current.GetInstance<SubmitSelectDiagnosisPage>();
                        p.BindingContext = vm;
                        return p;
                    });

                    await NavService.NavigateAsync(diagnosisPage, true);
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e, nameof(SubmitSelectPetsViewModel), nameof(HandleAddDiagnosisBtnCmd));
                await UserDialogs.AlertAsync(Strings.DefaultError, Strings.Error, Strings.OK);
            }
            CanExecuteCommands = true;
            IsBusy = false;
        }


        /// <summary>
        /// Fixed step number 3 for this screen. The private setter discards any value.
        /// </summary>
        public int CurrentNumber
        {
            get => 3;
            private set { }
        }

        public ObservableCollection<MyPet> Pets
        {
            get => _pets;
            set => Set(nameof(Pets), ref _pets, value);
        }

        public ObservableCollection<MyPet> SelectedPets
        {
            get => _selectedPets;
            set => Set(nameof(SelectedPets), ref _selectedPets, value);
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }


        public ICommand BackButtonCmd
        {
            get
            {
                if (_backButtonCmd == null)
                {
                    _backButtonCmd = new Command(HandleBackButtonCmd, BackButtonCmdCanExecute);
                }
                return _backButtonCmd;
            }
        }

        /// <summary>
        /// Returns CanExecuteCommands, so the back command cannot run while another handler has it
        /// cleared.
        /// </summary>
        protected bool BackButtonCmdCanExecute(object obj)
        {
            return CanExecuteCommands;
        }

        /// <summary>
        /// Initializes the upload view model before it clears the stack down to HomePage. Because
        /// of that order, a failed initialization leaves navigation as it was. It then pushes the
        /// upload page.
        /// </summary>
        protected async void HandleBackButtonCmd(object obj)
        {
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);
            try
            {
                var vm = ServiceLocator.Current.GetInstance<SubmitUploadViewModel>();
                await Task.Run(async () => {
                    await vm.InitializeViewModel();
                });
                NavService.ClearStackToType(typeof(HomePage));
                await NavService.NavigateAsync<SubmitUploadPage, SubmitUploadViewModel>(vm, true);
            }
            catch (Exception e)
            {
                Logger.LogError(e, nameof(SubmitReviewViewModel), nameof(HandleBackButtonCmd));
                await UserDialogs.AlertAsync(Strings.DefaultError, Strings.Error, Strings.OK);
            }
            IsBusy = false;
            CanExecuteCommands = true;
        }
    }
}
