/*
 * Collects diagnoses for each selected pet in turn during claim submission. InitializeViewModel
 * must run before the page is bound. It takes the first pet in the shared SelectedPets collection,
 * loads that pet's diagnosis list and restores earlier selections and details from the session.
 * Typing in the dropdown reruns a search, tapping a result adds it and the remove command drops
 * one by name. Next writes the selections into the session, removes the current pet from the
 * shared collection, and opens either this page again for the next pet or the review page once no
 * pets remain.
 */
using Acr.UserDialogs;
using Akavache;
using AutoMapper;
using CommonServiceLocator;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Service.Managers;
using lormevex.TalnoRen.Mobile.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using lormevex.TalnoRen.Mobile.Pages.SubmitClaim;
using BraraRa.Models.Responses;
using BraraRa.Models.SubmitAClaim;
using System.Collections.Generic;
using System.Linq;
using BraraRa.Models.Requests;
using System.Text.RegularExpressions;

namespace lormevex.TalnoRen.Mobile.ViewModels.SubmitClaim
{
    public class SubmitSelectDiagnosisViewModel : SubmitAClaimBaseViewModel
    {
        readonly IUserDialogs _userDialogs;
        readonly DiagnosisManager _diagnosisManager;

        #region Private Fields

        private ICommand _nextBtnCmd;
        private ObservableCollection<MyPet> _selectedPets;
        private MyPet _currentPet;
        private string _buttonText;
        private string _dropdownTexboxValue;
        private DiagnosisData _diagnosisData;
        private ObservableCollection<DiagnosisList> _diagnosisList;
        private SubmitAClaimSessionData _sessionData;
        private ObservableCollection<DiagnosisList> _selectedDiagnoses;
        private string _additionalDiagnosisDetails;
        private ICommand _myBackPressCmd;
        private ICommand _diagnosisToolTipCmd;
        private ICommand _additionalToolTipCmd;
        #endregion Private Fields

        /// <summary>
        /// Only stores the dependencies. CurrentPet stays null until InitializeViewModel runs, so
        /// PetId and the Next handler would throw if used before then.
        /// </summary>
        public SubmitSelectDiagnosisViewModel(IUserDialogs userDialogs, DiagnosisManager diagnosisManager)
        {
            _userDialogs = userDialogs;
            _diagnosisManager = diagnosisManager;
        }
        public void InitializeViewModel(ObservableCollection<MyPet> selectedPets, SubmitAClaimSessionData session)
        {
            SelectedPets = selectedPets;

            // With two or more pets the button reads NextPet, and with exactly one it reads NEXT.
            ButtonText = SelectedPets.Count > 1 ? Strings.NextPet : Strings.NEXT;
            CurrentPet = SelectedPets.FirstOrDefault();

            // Requires at least one pet, and its Id must parse as a Guid; otherwise this line
            // throws.
            var petId = new Guid(CurrentPet.Id);
            DiagnosisData = _diagnosisManager.GetAllDiagnoses(petId);
            DiagnosisList = new ObservableCollection<DiagnosisList>(DiagnosisData.DiagnosisList);

            // The full list, not the displayed DiagnosisData, is used to resolve saved CRM ids, so
            // restored selections need not appear among the shown entries.
            var fullDiagnosisList = _diagnosisManager.GetFullDiagnosisList(petId);

            // The session must hold an entry for the current pet. Ids are compared as strings,
            // using the Guid's ToString form against CurrentPet.Id.
            var sessionPetData = session.PetDetails.FirstOrDefault(p => p.PetId.ToString() == CurrentPet.Id);
            AdditionalDiagnosisDetails = sessionPetData.AdditionalDiagnosisDetails;

            // When no ids were saved, SelectedDiagnoses is left alone and its getter supplies an
            // empty collection.
            if (sessionPetData.SelectDiagnosisCrmIds != null && sessionPetData.SelectDiagnosisCrmIds.Count > 0)
            {
                SelectedDiagnoses = new ObservableCollection<DiagnosisList>();
                foreach (var dx in sessionPetData.SelectDiagnosisCrmIds)
                {
                    var diagnosisList = fullDiagnosisList.DiagnosisList.FirstOrDefault(d => d.CrmDiagnosisId.ToString() == dx);
                    SelectedDiagnoses.Add(diagnosisList);

                }
            }

            SessionData = session;

            // The collection built above holds the same DiagnosisList objects, so the friendly
            // names appended here show up in the displayed list.
            AppendFriendlyDiagnoses(DiagnosisData);
        }

        public ICommand NextBtnCmd
        {
            get
            {
                // Created once and cached, so bindings always get the same command instance.
                if (_nextBtnCmd == null)
                {
                    _nextBtnCmd = new Command(HandleNextBtnCmd);
                }
                return _nextBtnCmd;
            }
        }

        private async void HandleNextBtnCmd(object obj)
        {
            // BackButtonCmdCanExecute reads this flag, so the back command reports it cannot run
            // while navigation is in progress.
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);

            try
            {
                var selectedPetId = Guid.Parse(CurrentPet.Id);
                // An empty selection needs the user's confirmation. Declining leaves the user on
                // this page. Accepting follows the same steps as the non-empty branch below.
                if (SelectedDiagnoses.Count == 0)
                {
                    var proceed = await UserDialogs.ConfirmAsync(Strings.NoDiagnosisDialogBody, Strings.NoDiagnosisDialogTitle, Strings.NoDiagnosisDialogOk, Strings.NoDiagnosisDialogCancel);
                    if (proceed)
                    {
                        var updatedSessionData = SubmitAClaimManager.UpdateSessionDiagnoses(SelectedDiagnoses, AdditionalDiagnosisDetails, selectedPetId, SessionData);

                        // Single throws unless exactly one pet has this Id. Removing it shrinks
                        // the shared collection that the next page receives.
                        SelectedPets.Remove(SelectedPets.Single(i => i.Id == CurrentPet.Id));

                        // With three pets, the first Next leaves two and reopens this page for the
                        // next pet. The third Next leaves none and goes to review.
                        if (SelectedPets.Count > 0)
                        {
                            var viewModel = ServiceLocator.Current.GetInstance<SubmitSelectDiagnosisViewModel>();
                            var viewPage = ServiceLocator.Current.GetInstance<SubmitSelectDiagnosisPage>();

                            viewModel.InitializeViewModel(SelectedPets, updatedSessionData);
                            viewPage.BindingContext = viewModel;

                            await NavService.NavigateAsync(viewPage, true);
                        }
                        else
                        {
                            var viewModel = ServiceLocator.Current.GetInstance<SubmitReviewViewModel>();
                            var viewPage = ServiceLocator.Current.GetInstance<SubmitReviewPage>();

                            // Review initialization is awaited before binding, so the page never
                            // binds to a half-initialized view model.
                            await viewModel.InitializeViewModel(updatedSessionData);
                            viewPage.BindingContext = viewModel;

                            await NavService.NavigateAsync(viewPage, true);
                        }
                    }
                }
                else
                {
                    var updatedSessionData = SubmitAClaimManager.UpdateSessionDiagnoses(SelectedDiagnoses, AdditionalDiagnosisDetails, selectedPetId, SessionData);

                    SelectedPets.Remove(SelectedPets.Single(i => i.Id == CurrentPet.Id));

                    if (SelectedPets.Count > 0)
                    {
                        var viewModel = ServiceLocator.Current.GetInstance<SubmitSelectDiagnosisViewModel>();
                        var viewPage = ServiceLocator.Current.GetInstance<SubmitSelectDiagnosisPage>();

                        viewModel.InitializeViewModel(SelectedPets, updatedSessionData);
                        viewPage.BindingContext = viewModel;

                        await NavService.NavigateAsync(viewPage, true);
                    }
                    else
                    {
                        var viewModel = ServiceLocator.Current.GetInstance<SubmitReviewViewModel>();
                        var viewPage = ServiceLocator.Current.GetInstance<SubmitReviewPage>();

                        await viewModel.InitializeViewModel(updatedSessionData);
                        viewPage.BindingContext = viewModel;

                        await NavService.NavigateAsync(viewPage, true);
                    }
                }
            }
            catch (Exception ex)
            {
                // The catch does not rethrow, so the flags below are reset after both success and
                // failure.
                Logger.LogError(ex, nameof(SubmitSelectDiagnosisViewModel), nameof(HandleNextBtnCmd));
                await UserDialogs.AlertAsync(Strings.DefaultError, Strings.Error, Strings.OK);
            }

            CanExecuteCommands = true;
            IsBusy = false;

        }

        #region Public Props

        public ObservableCollection<MyPet> SelectedPets
        {
            get => _selectedPets;
            set => Set(ref _selectedPets, value);
        }
        public MyPet CurrentPet
        {
            get => _currentPet;
            set => Set(ref _currentPet, value);
        }
        public string ButtonText
        {
            get => _buttonText;
            set => Set(ref _buttonText, value);
        }
        /// <summary>
        /// Every assignment runs a search for the current pet, including the empty string set when
        /// a duplicate is tapped.
        /// </summary>
        public string DropdownTextboxValue
        {
            get => _dropdownTexboxValue;
            set
            {
                Set(ref _dropdownTexboxValue, value);

                var request = new DiagnosisRequestModel
                {
                    PetId = this.PetId,
                    SearchString = _dropdownTexboxValue
                };
                DiagnosisData = _diagnosisManager.SearchDiagnosisList(request);

                // Friendly names are appended before the results are copied into the displayed
                // collection.
                AppendFriendlyDiagnoses(DiagnosisData);

                // Clears the old collection in place before replacing it with a new one.
                DiagnosisList.Clear();

                DiagnosisList = new ObservableCollection<DiagnosisList>(DiagnosisData.DiagnosisList);
            }
        }
        public DiagnosisData DiagnosisData
        {
            get => _diagnosisData;
            set => Set(ref _diagnosisData, value);
        }
        public ObservableCollection<DiagnosisList> DiagnosisList
        {
            get => _diagnosisList;
            set => Set(ref _diagnosisList, value, true);
        }

        public SubmitAClaimSessionData SessionData
        {
            get => _sessionData;
            set => Set(ref _sessionData, value);
        }
        public int CurrentNumber
        {
            // Always 3. The empty setter discards any assignment.
            get => 3;
            private set { }
        }
        public Guid PetId
        {
            // Parsed from CurrentPet.Id on every read, so it throws if CurrentPet is null or its
            // Id is not a Guid. The setter ignores assignments.
            get => new Guid(CurrentPet.Id);
            private set { }
        }
        public ObservableCollection<DiagnosisList> SelectedDiagnoses
        {
            // Created lazily, so the Count check in the Next handler works even when no selections
            // were restored.
            get => _selectedDiagnoses ?? (_selectedDiagnoses = new ObservableCollection<DiagnosisList>());
            set => Set(ref _selectedDiagnoses, value);
        }
        public string AdditionalDiagnosisDetails
        {
            get => _additionalDiagnosisDetails;
            set => Set(ref _additionalDiagnosisDetails, value);
        }

        public ICommand MyBackPressCmd
        {
            get
            {
                if (_myBackPressCmd == null)
                {
                    // Can-execute is tied to CanExecuteCommands, which the busy handlers turn off
                    // while they run.
                    _myBackPressCmd = new Command(NavigateBack, BackButtonCmdCanExecute);
                }
                return _myBackPressCmd;
            }
        }
        #endregion Public Props

        protected bool BackButtonCmdCanExecute(object obj)
        {
            return CanExecuteCommands;
        }
        /// <summary>
        /// Returns to pet selection, passing the current session data so the pet-selection view
        /// model can be initialized from it.
        /// </summary>
        private async void NavigateBack(object obj)
        {
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);

            try
            {
                var viewModel = ServiceLocator.Current.GetInstance<SubmitSelectPetsViewModel>();
                // Initialization runs through Task.Run and is awaited, so it finishes before any
                // navigation happens.
                await Task.Run(async () =>
                {
                    await viewModel.InitializeViewModel(SessionData);
                });

                // The stack is cut back to the home page before pushing the pet page, so this page
                // and earlier claim pages leave the back stack.
                NavService.ClearStackToType(typeof(lormevex.TalnoRen.Mobile.Pages.HomePage));
                await NavService.NavigateAsync<SubmitSelectPetsPage, SubmitSelectPetsViewModel>(viewModel, true);
            }
            catch (Exception e)
            {
                Logger.LogError(e, nameof(SubmitReviewViewModel), nameof(NavigateBack));
                await UserDialogs.AlertAsync(Strings.DefaultError, Strings.Error, Strings.OK);
            }

            IsBusy = false;
            CanExecuteCommands = true;
        }

        /// <summary>
        /// This expression body creates a new Command on every read.
        /// </summary>
        public ICommand AddSelectedDiagnosis => new Command(DiagnosisListView_ItemTapped);

        private void DiagnosisListView_ItemTapped(object obj)
        {
            // The command parameter is expected to be the ListView itself, and the tapped item is
            // read from its SelectedItem.
            var ListView = obj as ListView;
            var selectedDx = ListView.SelectedItem as DiagnosisList;
            if (selectedDx == null)
            {
                return;
            }
            // Duplicates are detected by CrmDiagnosisId, not by name, because names may carry
            // appended friendly text.
            var diagnosisAlreadySelected = SelectedDiagnoses.FirstOrDefault(d => (selectedDx != null) && (d.CrmDiagnosisId == selectedDx.CrmDiagnosisId)) != null;

            // Only reached with a selected item, since a null selection returns above.
            if (!diagnosisAlreadySelected)
            {
                // Strips the parenthesized friendly names added by AppendFriendlyDiagnoses. The
                // pattern is greedy, so "Otitis(ear, itch)" becomes "Otitis", and everything from
                // the first "(" to the last ")" goes. The object is shared with DiagnosisList, so
                // the displayed entry loses its suffix too.
                selectedDx.DiagnosisName = Regex.Replace(selectedDx.DiagnosisName, @"\(.*\)", "");
                SelectedDiagnoses.Add(selectedDx);
            }
            else
            {
                // Clearing the text reruns the search through the DropdownTextboxValue setter,
                // which resets the visible results.
                DropdownTextboxValue = "";
            }
        }

        public ICommand RemoveFromSelectionCmd => new Command(HandleRemoveFromSelecionCmd);

        /// <summary>
        /// Matches by display name and removes the first hit. When nothing matches, Remove receives
        /// null and the collection is left unchanged.
        /// </summary>
        private void HandleRemoveFromSelecionCmd(object diagnosisName)
        {
            var diagnosisNameString = diagnosisName as string;
            var itemToRemove = SelectedDiagnoses.FirstOrDefault(dx => dx.DiagnosisName == diagnosisNameString);
            SelectedDiagnoses.Remove(itemToRemove);
        }

        public ICommand DiagnosisToolTipCmd
        {
            get
            {
                if (_diagnosisToolTipCmd == null)
                {
                    _diagnosisToolTipCmd = new Command(HandleDiagnosisToolTipCmd);
                }
                return _diagnosisToolTipCmd;
            }
        }
        /// <summary>
        /// Sets the same busy and command flags as the other handlers while the help dialog is
        /// shown.
        /// </summary>
        private async void HandleDiagnosisToolTipCmd(object obj)
        {
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);

            try
            {
                await _userDialogs.AlertAsync("This is the reason your pet visited the vet and must match your vet's records. If you have Wellness Rewards, please add 'Wellness' if there are routine care items (vaccines, grooming, etc.).");
            }
            catch (Exception e)
            {
                Logger.LogError(e, nameof(SubmitSelectDiagnosisViewModel), nameof(HandleDiagnosisToolTipCmd));
                await UserDialogs.AlertAsync(Strings.DefaultError, Strings.Error, Strings.OK);
            }

            CanExecuteCommands = true;
            IsBusy = false;
        }

        /// <summary>
        /// Created once on first read and cached in the backing field.
        /// </summary>
        public ICommand AdditionalToolTipCmd => _additionalToolTipCmd ?? (_additionalToolTipCmd = new Command(HandleAdditionalToolTipCmd));

        public async void HandleAdditionalToolTipCmd(object obj)
        {
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);

            try
            {
                await _userDialogs.AlertAsync("If the diagnosis requires context or if you couldn’t find a diagnosis match above, please provide those here (example: limping on left-rear leg, acting disoriented, etc.)");
            }
            catch (Exception e)
            {
                Logger.LogError(e, nameof(SubmitSelectDiagnosisViewModel), nameof(HandleAdditionalToolTipCmd));
                await UserDialogs.AlertAsync(Strings.DefaultError, Strings.Error, Strings.OK);
            }

            CanExecuteCommands = true;
            IsBusy = false;
        }

        /// <summary>
        /// Changes each DiagnosisName in place. The OrderBy only sets the visit order and does not
        /// reorder dxData.DiagnosisList.
        /// </summary>
        private void AppendFriendlyDiagnoses (DiagnosisData dxData)
        {
            foreach (var diagnosis in dxData.DiagnosisList.OrderBy(a => a.DiagnosisName))
            {
                if (diagnosis.DiagnosisFriendlyNames != null)
                {
                    var diagnosisFriendlyList = new List<string>();

                    // Empty or null descriptions are skipped, so the descriptions "a", "" and "b"
                    // produce "(a, b)".
                    foreach(var friendlyName in diagnosis.DiagnosisFriendlyNames.Where(a => !string.IsNullOrEmpty(a.FriendlyDescription)))
                    {
                        diagnosisFriendlyList.Add(friendlyName.FriendlyDescription);
                    }

                    // When no description is left, the name stays unchanged rather than getting an
                    // empty "()".
                    if (diagnosisFriendlyList.Count > 0)
                    {
                        // Appended with no space before the parenthesis, which is the form the
                        // regex in the tap handler later removes.
                        diagnosis.DiagnosisName += "(" + string.Join(", " , diagnosisFriendlyList) + ")";
                    }
                }
            }
        }
    }
}
