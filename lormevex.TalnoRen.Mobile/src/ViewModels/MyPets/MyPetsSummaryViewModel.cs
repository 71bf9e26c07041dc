/*
 * Backs the pet summary screen, which lists either the active pets or, in a second instance, the
 * previously insured ones. InitializeViewModel loads the full list from PetsManager, filters it by
 * active state, and sets the title, the inactive count and the policy dates from the first pet. A
 * cancelled policy recorded in secured storage then clears the dates and blocks adding pets. The
 * commands open the archived list, download and share the claim form, start a claim, enter change
 * coverage to add a pet, or open a pet's detail page, each disabling commands and setting busy
 * first and restoring both on its normal path.
 */
using Acr.UserDialogs;
using Autofac;
using CommonServiceLocator;
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Helpers;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.Pages;
using lormevex.TalnoRen.Mobile.Pages.MyPets;
using lormevex.TalnoRen.Mobile.Pages.PetDetails;
using lormevex.TalnoRen.Mobile.Pages.SubmitClaim;
using lormevex.TalnoRen.Mobile.Utilities;
using lormevex.TalnoRen.Service.Managers;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using BraraRa.Models.DTO;
using lormevex.TalnoRen.Mobile.ViewModels.PetDetail;
using lormevex.TalnoRen.Service.Security;

namespace lormevex.TalnoRen.Mobile.ViewModels.MyPets
{
    public class MyPetsSummaryViewModel : BaseViewModel
    {
        private ISecuredStorage _securedStorage;
        private PetsManager _petsManager;
        private DocumentsManager documentsManager;
        private lormevex.TalnoRen.Service.Interfaces.ILogger _logger;

        private bool _policyCanceled;
        private bool _canAddPet;
        private string policyStartDateString;
        private string policyRenewalDateString;
        private DateTime? _policyStartDate;
        private DateTime? _policyRenewalDate;
        private int _inactivePetsCount;
        private bool _showInactivePets;
        private string _errorMessage;
        private ObservableCollection<MyPet> _myPets;
        private string _pageTitle;

        ICommand _showArchivedPets;
        ICommand _downloadClaimCmd;
        ICommand _newClaimCmd;
        ICommand _addPetCmd;
        ICommand _selectedPetCmd;

        /// <summary>
        /// _myPets starts as an empty collection, so a bound list has something to show before
        /// InitializeViewModel replaces it.
        /// </summary>
        public MyPetsSummaryViewModel(ISecuredStorage securedStorage, PetsManager petsManager, DocumentsManager _documentsManager, lormevex.TalnoRen.Service.Interfaces.ILogger logger) : base()
        {
            _logger = logger;
            _securedStorage = securedStorage;
            _petsManager = petsManager;
            this.documentsManager = _documentsManager;
            _myPets = new ObservableCollection<MyPet>();
        }

        public async Task InitializeViewModel(bool showInactivePets = false)
        {
            // The filter keeps pets whose IsActive differs from showInactivePets: false keeps only
            // active pets and true keeps only inactive ones. For example, three active and two
            // inactive pets give a list of three or of two.
            var fullList = await _petsManager.GetPetsSummaryMyPets();
            MyPets = new ObservableCollection<MyPet>(fullList.Where(a => a.IsActive != showInactivePets).ToList());
            ShowInactivePets = showInactivePets;

            // CanAddPet starts true and is turned off below only for the inactive view or a
            // cancelled policy.
            CanAddPet = true;
            if (showInactivePets)
            {
                PageTitle = "Previously Insured Pets";
                InactivePetsCount = 0;
                CanAddPet = false;
            }
            else
            {
                PageTitle = "My Pets";
                // The count comes from the unfiltered list; for example, two inactive pets make
                // ArchivedPetsText "2 Pets".
                InactivePetsCount = fullList.Count(a => a.IsActive == false);

                if (MyPets.Count > 0)
                {
                    // The dates come from the first active pet only; with no active pets they keep
                    // whatever values they already had.
                    PolicyStartDate = MyPets[0].PolicyStartDate;
                    PolicyRenewalDate = MyPets[0].PolicyRenewalDate;
                }
            }

            // Checked after both branches so that a cancelled policy overrides them: adding is
            // blocked, and both dates and their display strings are cleared in either view.
            if (_securedStorage.GetPolicyCanceled())
            {
                PolicyCanceled = true;
                CanAddPet = false;
                PolicyRenewalDate = null;
                PolicyStartDate = null;
            }
            else
            {
                PolicyCanceled = false;
            }
        }

        public string ArchivedPetsText
        {
            get
            {
                // A count of 1 gives "1 Pet", 4 gives "4 Pets", and 0 gives an empty string. The
                // text is computed on each read, and changing InactivePetsCount raises no
                // notification for it.
                if (InactivePetsCount > 0)
                {
                    if (InactivePetsCount == 1)
                        return $"{InactivePetsCount} {"Pet"}";
                    else
                        return $"{InactivePetsCount} {"Pets"}";

                }
                return "";
            }
        }

        public bool PolicyCanceled
        {
            get
            {
                return _policyCanceled;
            }
            set
            {
                Set(() => PolicyCanceled, ref _policyCanceled, value);
            }
        }

        public bool CanAddPet
        {
            get
            {
                return _canAddPet;
            }
            set
            {
                Set(() => CanAddPet, ref _canAddPet, value);
            }
        }

        public string PolicyStartDateString
        {
            get
            {
                return this.policyStartDateString;
            }
            set
            {
                this.policyStartDateString = value;
                RaisePropertyChanged(() => PolicyStartDateString);
            }
        }

        public string PolicyRenewalDateString
        {
            get
            {
                return this.policyRenewalDateString;
            }
            set
            {
                this.policyRenewalDateString = value;
                RaisePropertyChanged(() => PolicyRenewalDateString);
            }
        }

        public DateTime? PolicyStartDate
        {
            get
            {
                return _policyStartDate;
            }
            set
            {
                Set(() => PolicyStartDate, ref _policyStartDate, value);
                // Each date assignment also rebuilds its display string through
                // ConvertToZalrivioDateTime and the full-year display format; a null date gives a
                // null string.
                this.PolicyStartDateString = value?.ConvertToZalrivioDateTime().ToString(Strings.DisplayDateFormatWithFullYear);
            }
        }

        public DateTime? PolicyRenewalDate
        {
            get
            {
                return _policyRenewalDate;
            }
            set
            {
                Set(() => PolicyRenewalDate, ref _policyRenewalDate, value);
                this.PolicyRenewalDateString = value?.ConvertToZalrivioDateTime().ToString(Strings.DisplayDateFormatWithFullYear);
            }
        }

        public int InactivePetsCount
        {
            get
            {
                return _inactivePetsCount;
            }
            set
            {
                Set(() => InactivePetsCount, ref _inactivePetsCount, value);
            }
        }

        public bool ShowInactivePets
        {
            get
            {
                return _showInactivePets;
            }
            set
            {
                Set(() => ShowInactivePets, ref _showInactivePets, value);
            }
        }

        public string ErrorMessage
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

        public ObservableCollection<MyPet> MyPets
        {
            get
            {
                return _myPets;
            }
            set
            {
                // The comparison is by reference, so a new collection always notifies and
                // reassigning the same instance does nothing.
                if (value != _myPets)
                {
                    _myPets = value;
                    RaisePropertyChanged(() => MyPets);
                }
            }
        }

        public string PageTitle
        {
            get
            {
                return _pageTitle;
            }
            set
            {
                Set(() => PageTitle, ref _pageTitle, value);
            }
        }


        public ICommand ShowArchivedPets
        {
            get
            {
                if (_showArchivedPets == null)
                {
                    _showArchivedPets = new Command(HandleShowArchivedPetsCommand, ShowArchivedPetsCanExecute);
                }

                return _showArchivedPets;
            }
        }

        /// <summary>
        /// All five commands use this gate, so they can run only while CanExecuteCommands is true;
        /// each handler clears it at its start.
        /// </summary>
        bool ShowArchivedPetsCanExecute(object arg) => CanExecuteCommands;

        private async void HandleShowArchivedPetsCommand(object obj)
        {
            CanExecuteCommands = false;

            SetBusy(Strings.Loading);

            // A second view model and page are resolved from the service locator, loaded with the
            // inactive pets and bound together on a background task; only the finished page is
            // handed to navigation.
            var view = await Task.Run(async () =>
            {
                var viewModel = ServiceLocator.Current.GetInstance<MyPetsSummaryViewModel>();
                await viewModel.InitializeViewModel(showInactivePets: true);

                var detailPage = ServiceLocator.Current.GetInstance<MyPetsSummaryPage>();
                detailPage.BindingContext = viewModel;

                return detailPage;
            });
            
            await NavService.NavigateAsync(view);

            CanExecuteCommands = true;
            IsBusy = false;
        }

        public ICommand DownloadClaimCmd
        {
            get
            {
                if (_downloadClaimCmd == null)
                {
                    _downloadClaimCmd = new Command(HandleDownloadClaimCmd, DownloadClaimCmdCanExecute);
                }

                return _downloadClaimCmd;
            }
        }

        bool DownloadClaimCmdCanExecute(object arg) => CanExecuteCommands;

        private async void HandleDownloadClaimCmd(object obj)
        {
            CanExecuteCommands = false;

            SetBusy("Downloading");

            // The helper reports its problems through ErrorMessage and returns normally, so the
            // reset lines run after each outcome it handles.
            await DownloadandShareClaimForm();

            IsBusy = false;
            CanExecuteCommands = true;
        }

        private async Task DownloadandShareClaimForm()
        {
            DownloadDocResponse claimDocumentData = null;
            // Cleared first so that an error from an earlier attempt does not stay on screen when
            // this one succeeds.
            ErrorMessage = null;

            DocumentListResponse docs = await Task.Run(() => { return documentsManager.GetDocumentList(); });

            // If the list or its Documents are null, no bytes are fetched and claimDocumentData
            // stays null, which is reported as the default error further down.
            if (docs != null && docs.Documents != null)
            {
                // The first document whose name contains the claim-form text is used; if none
                // matches, the claim-form error is shown and nothing is saved.
                var claimDocument = docs.Documents.FirstOrDefault(o => o.DocumentName.Contains(Strings.ClaimForm));
                if (claimDocument == null)
                {
                    IsBusy = false;
                    ErrorMessage = Strings.ClaimFormError;
                    return;
                }

                claimDocumentData = await Task.Run(() => { return documentsManager.GetFileBytes(claimDocument.DocumentFile, true); });
            }

            // Permission is checked before the null-data test, so a denied permission shows the
            // storage error even when no document was fetched.
            bool savePermssion = await ZalrivioUtility.Instance.CheckStoragePermissionStatusAsync();

            if (!savePermssion)
            {
                ErrorMessage = Strings.StoragePermissionError;
                return;
            }

            if (claimDocumentData == null)
            {
                ErrorMessage = Strings.DefaultError;
                return;
            }

            // The bytes are wrapped in a MemoryStream and saved under the returned file name; a
            // null result from the save becomes the default error.
            var file = await ZalrivioUtility.Instance.SaveFileAsync(claimDocumentData.FileName, new MemoryStream(claimDocumentData.FileBytes));

            if (file == null)
            {
                ErrorMessage = Strings.DefaultError;
                return;
            }

            // Only Android gets a toast naming the saved file, while the share sheet follows on
            // every platform.
            if (Device.RuntimePlatform == Device.Android)
            {
                UserDialogs.Toast($"{file.Name} saved in Documents Folder", Constants.ShortToastSeconds);
            }

            try
            {
                // A failure to share is only logged; the file is already saved and no error
                // message is set.
                await DependencyService.Get<Service.Interfaces.IShare>().Show("Share", file.Name, file.Path);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, nameof(MyPetsSummaryViewModel), nameof(DownloadandShareClaimForm));
            }
        }

        public ICommand NewClaimCmd
        {
            get
            {
                if (_newClaimCmd == null)
                {
                    _newClaimCmd = new Command(HandleNewClaimCmd, NewClaimCmdCanExecute);
                }

                return _newClaimCmd;
            }
        }

        bool NewClaimCmdCanExecute(object arg) => CanExecuteCommands;

        /// <summary>
        /// CanExecuteCommands is restored after navigation, so the commands are enabled again
        /// after returning from the claim page.
        /// </summary>
        private async void HandleNewClaimCmd(object obj)
        {
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);

            await NavService.NavigateAsync<SubmitAClaimPage>();

            IsBusy = false;
            CanExecuteCommands = true;
        }

        public ICommand AddPetCmd
        {
            get
            {
                if (_addPetCmd == null)
                {
                    _addPetCmd = new Command(HandleAddPetCmd, AddPetCmdCanExecute);
                }

                return _addPetCmd;
            }
        }

        bool AddPetCmdCanExecute(object arg) => CanExecuteCommands;

        /// <summary>
        /// CanExecuteCommands is restored here too; failures from entering change coverage
        /// show the default error.
        /// </summary>
        private async void HandleAddPetCmd(object obj)
        {
            CanExecuteCommands = false;

            SetBusy(Strings.Loading);

            try
            {
                // Task.Run keeps the call off the UI thread, and awaiting the task brings its
                // exceptions back to the catch below.
                await Task.Run(async () =>
                {
                    await ChangeCoverageService.EnterChangeCoverage(new Domain.Models.EnterChangeCoverageRequest()
                    {
                        EntryPoint = Domain.Resources.ChangeCoverageEntryPoint.MyPets
                    }, false);
                });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, nameof(MyPetsSummaryViewModel), nameof(HandleAddPetCmd));
                ErrorMessage = Strings.DefaultError;
            }

            IsBusy = false;
            CanExecuteCommands = true;
        }

        public ICommand SelectedPetCmd
        {
            get
            {
                if (_selectedPetCmd == null)
                {
                    _selectedPetCmd = new Command(HandleSelectedPetCmd, SelectedPetCmdCanExecute);
                }

                return _selectedPetCmd;
            }
        }

        bool SelectedPetCmdCanExecute(object arg) => CanExecuteCommands;

        private async void HandleSelectedPetCmd(object obj)
        {
            CanExecuteCommands = false;

            SetBusy(Strings.Loading);

            await Task.Run(async () =>
            {
                // The view model is resolved even when the parameter is not a MyPet; in that case
                // the page is bound to it without loading any pet.
                var vm = ServiceLocator.Current.GetInstance<PetDetailViewModel>();

                if (obj is MyPet pet)
                {
                    var petDetail = await _petsManager.GetBasicMyPet(pet.Id);
                    await vm.InitializeViewModel(petDetail);
                }

                var page = ServiceLocator.Current.GetInstance<PetDetailPage>();
                page.BindingContext = vm;
                // Navigation is posted to the main thread from the background task. The post is
                // not awaited, so IsBusy and CanExecuteCommands below can be restored before the
                // detail page appears.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await NavService.NavigateAsync<PetDetailPage, PetDetailViewModel>(page, vm);
                });

            });

            IsBusy = false;
            CanExecuteCommands = true;
        }
    }
}
