/*
 * Drives the home screen. InitializeViewModel loads the pet list and the policy-cancelled flag,
 * then caches a validity flag with an expiry of Constants.MediumCacheSeconds. RefreshViewModel
 * reloads only when that flag does not read true. Selecting a pet or a home card resolves the
 * target view model through the service locator, initializes it on a thread-pool thread and then
 * navigates. While that runs, commands are disabled and a busy message is shown. The claim-form
 * card downloads the claim form document, saves it to device storage and opens the platform share
 * dialog.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CommonServiceLocator;
using BraraRa.Models.DTO;
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.Pages;
using lormevex.TalnoRen.Mobile.Pages.Contact;
using lormevex.TalnoRen.Mobile.Pages.PetDetails;
using lormevex.TalnoRen.Mobile.Pages.SubmitClaim;
using lormevex.TalnoRen.Mobile.ViewModels.ClaimStatus;
using lormevex.TalnoRen.Mobile.ViewModels.Documents;
using lormevex.TalnoRen.Mobile.ViewModels.Payments;
using lormevex.TalnoRen.Mobile.ViewModels.PetDetail;
using lormevex.TalnoRen.Mobile.ViewModels.SubmitClaim;
using lormevex.TalnoRen.Mobile.ViewModels.MyPets;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Managers;
using lormevex.TalnoRen.Service.Repositories.Interfaces;
using lormevex.TalnoRen.Service.Security;
using Xamarin.Forms;
using lormevex.TalnoRen.Mobile.Pages.MyPets;
using lormevex.TalnoRen.Mobile.ViewModels.MyAccount;
using lormevex.TalnoRen.Domain.Resources;
using lormevex.TalnoRen.Mobile.Utilities;
using Xamarin.Essentials;

namespace lormevex.TalnoRen.Mobile.ViewModels
{
    public class HomeViewModel : BaseViewModel
    {
        private ISecuredStorage _securedStorage;
        private ILogger _logger;
        private PetsManager _petsManager;
        private ClaimsManager _claimsManager;
        readonly ICacheRepository _cache;
        private DocumentsManager documentsManager;

        public HomeViewModel(PetsManager petsManager, ISecuredStorage securedStorage, ClaimsManager claimsManager, DocumentsManager _documentsManager, ILogger logger, ICacheRepository cache)
        {
            _cache = cache;
            _logger = logger;
            _securedStorage = securedStorage;
            _petsManager = petsManager;
            _claimsManager = claimsManager;
            documentsManager = _documentsManager;
        }

        public async Task InitializeViewModel()
        {
            // The steps run in order: pets first, then the flag, and only then the cache entry. If
            // loading throws, the validity flag is never written and the next refresh tries again.
            MyPets = await _petsManager.GetBasicMyPets();
            PolicyCanceled = _securedStorage.GetPolicyCanceled();
            await _cache.InsertItem(Constants.HomeDataValid, true, DateTimeOffset.Now.AddSeconds(Constants.MediumCacheSeconds));
        }

        protected override async Task RefreshViewModel()
        {
            // Reloading is skipped while the flag written by InitializeViewModel reads true.
            if (!await _cache.GetItem<bool>(Constants.HomeDataValid))
            {
                await InitializeViewModel();
            }
        }

        private bool _policyCanceled;
        public bool PolicyCanceled
        {
            get => _policyCanceled;
            set { Set(() => PolicyCanceled, ref _policyCanceled, value); }
        }

        private string _errorMessage;
        public string ErrorMessage
        {
            get => _errorMessage;
            set
            {
                Set(() => ErrorMessage, ref _errorMessage, value);
            }
        }

        private ObservableCollection<MyPet> _myPets;
        public ObservableCollection<MyPet> MyPets
        {
            get
            {
                // The collection is created lazily, so bindings get an empty list instead of null
                // before any load.
                if (_myPets == null)
                {
                    _myPets = new ObservableCollection<MyPet>();
                }
                return _myPets;
            }
            set
            {
                if (value != _myPets)
                {
                    _myPets = value;
                    RaisePropertyChanged(() => MyPets);
                }
            }
        }

        private MyPet _selectedPet;
        public MyPet SelectedPet
        {
            // The getter always returns null. After the setter raises PropertyChanged, a two-way
            // bound list reads back null and clears its selection, so the same pet can be tapped
            // again.
            get => null;
            set
            {
                _selectedPet = value;
                RaisePropertyChanged(() => SelectedPet);
                // Assigning null, as happens when the selection clears, does not start navigation.
                if (_selectedPet != null)
                {
                    HandlePetSelected(_selectedPet.Id);
                }
            }
        }

        /// <summary>
        /// async void: exceptions here are caught and logged so they do not escape to the
        /// synchronization context.
        /// </summary>
        private async void HandlePetSelected(string id)
        {
            // Commands are disabled and the busy message shown before background work begins, so
            // repeated taps cannot start a second navigation.
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);

            try
            {
            // Loading runs on a thread-pool thread. If the pet lookup returns null, the detail
            // view model is left uninitialized but navigation still proceeds.
            await Task.Run(async () =>
            {
                var pet = await _petsManager.GetBasicMyPet(id);
                var vm = ServiceLocator.Current.GetInstance<PetDetailViewModel>();
                if (pet != null)
                {
                    await vm.InitializeViewModel(pet);
                }
                var page = ServiceLocator.Current.GetInstance<PetDetailPage>();
                page.BindingContext = vm;
                // BeginInvokeOnMainThread queues navigation on the UI thread without waiting for
                // it, so the busy state below may clear before the page appears.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await NavService.NavigateAsync<PetDetailPage, PetDetailViewModel>(page, vm, true);
                }); 
            });
            }
            catch (Exception e)
            {
                _logger.LogError(e, nameof(HomeViewModel), nameof(HandlePetSelected));
            }

            // Reached after success or after a logged failure, so the busy indicator and commands
            // are always restored.
            IsBusy = false;
            CanExecuteCommands = true;
        }

        private void SpawnAddMyPets()
        {
            // Starts a background reload without awaiting it. MyPets is replaced from a
            // thread-pool thread when the call returns.
            Task.Run(async () =>
            {
                MyPets = await _petsManager.GetBasicMyPets(false);
            });
        }

        private ICommand _selectedCommand;
        public ICommand SelectedCommand 
        {
            get
            {
                if (_selectedCommand == null)
                {
                    _selectedCommand = new Command(HandleSelectedCommand, SelectedCommandCanExecute);
                }
                return _selectedCommand;
            }
        }

        /// <summary>
        /// Flag read by the command's CanExecute. HandleSelectedCommand clears it while work runs
        /// and sets it again at the end; Cleanup also restores it.
        /// </summary>
        private bool _selectedCommandCanExecute = true;
        private bool SelectedCommandCanExecute(object arg)
        {
            return _selectedCommandCanExecute;
        }

        private async void HandleSelectedCommand(object obj)
        {
            _selectedCommandCanExecute = false;
            SetBusy(Strings.Loading);
            try
            {
                // The command parameter is a card identifier compared against Strings constants. A
                // non-string or unmatched parameter passes through every branch and only toggles
                // the busy state.
                var selectedCard = obj as string;
                if (Strings.NEWCLAIM.Equals(selectedCard))
                {
                    // Each branch follows the same pattern: resolve and initialize the view model
                    // off the UI thread, then navigate after the await resumes on the caller's
                    // context.
                    var model = await Task.Run(async () =>
                    {
                        var vm = ServiceLocator.Current.GetInstance<SubmitAClaimViewModel>();
                        await vm.InitializeViewModel();
                        return vm;
                    });

                    await NavService.NavigateAsync<SubmitAClaimPage, SubmitAClaimViewModel>(model, true);
                }
                else if (Strings.CLAIMSTATUS.Equals(selectedCard))
                {
                    var model = await Task.Run(async () =>
                     {
                         var claims = await _claimsManager.GetClaimsList();
                         var vm = ServiceLocator.Current.GetInstance<ClaimsOverviewViewModel>();
                         // The claims list is fetched first and passed in, and this initializer is
                         // called without an await.
                         vm.InitializeViewModel(claims);
                         return vm;
                     });

                    await NavService.NavigateAsync<ClaimsOverviewPage, ClaimsOverviewViewModel>(model, true);
                }
                else if (Strings.CLAIMFORMS.Equals(selectedCard))
                {
                    // This branch reports a missing form or a refused permission through
                    // ErrorMessage instead of an exception.
                    await DownloadandShareClaimForm();
                }
                else if (Strings.MYPETS.Equals(selectedCard))
                {
                    var model = await Task.Run(async () =>
                    {
                        var vm = ServiceLocator.Current.GetInstance<MyPetsSummaryViewModel>();
                        await vm.InitializeViewModel();
                        return vm;
                    });

                    await NavService.NavigateAsync<MyPetsSummaryPage, MyPetsSummaryViewModel>(model, true);
                }
                else if (Strings.DOCUMENTS.Equals(selectedCard))
                {
                    var model = await Task.Run(async () =>
                    {
                        var vm = ServiceLocator.Current.GetInstance<DocumentsViewModel>();
                        await vm.InitializeViewModel();
                        return vm;
                    });

                    await NavService.NavigateAsync<DocumentsPage, DocumentsViewModel>(model, true);
                }
                else if (Strings.SENDDOCUMENTS.Equals(selectedCard))
                {
                    // SENDDOCUMENTS opens the same Documents page and view model as DOCUMENTS.
                    var model = await Task.Run(async () =>
                    {
                        var vm = ServiceLocator.Current.GetInstance<DocumentsViewModel>();
                        await vm.InitializeViewModel();
                        return vm;
                    });

                    await NavService.NavigateAsync<DocumentsPage, DocumentsViewModel>(model, true);
                }
                else if (Strings.PAYMENTS.Equals(selectedCard))
                {

                    var model = await Task.Run(async () =>
                    {
                        var vm = ServiceLocator.Current.GetInstance<PaymentsViewModel>();
                        await vm.InitializeViewModel();
                        return vm;
                    });

                    await NavService.NavigateAsync<PaymentsPage, PaymentsViewModel>(model, true);
                }
                else if (Strings.ADDPET.Equals(selectedCard))
                {
                    // Adding a pet is delegated to ChangeCoverageService with the home page as
                    // entry point. Any navigation happens inside that service.
                    await Task.Run(async () =>
                    {
                        await ChangeCoverageService.EnterChangeCoverage(new EnterChangeCoverageRequest
                        {
                            EntryPoint = ChangeCoverageEntryPoint.HomePage
                        });
                    });
                }
                else if (Strings.ACCOUNT.Equals(selectedCard))
                {
                    var model = await Task.Run(async () =>
                    {
                        var vm = ServiceLocator.Current.GetInstance<MyAccountViewModel>();
                        await vm.InitializeViewModel();
                        return vm;
                    });

                    await NavService.NavigateAsync<MyAccountPage, MyAccountViewModel>(model, true);
                }
                else if (Strings.CONTACT.Equals(selectedCard))
                {
                    // The contact page is opened without any view model preparation.
                    await NavService.NavigateAsync<ContactUsPage>(true);
                }
            }
            catch (Exception e)
            {
                _logger.LogError(e, nameof(HomeViewModel), nameof(HandleSelectedCommand));
            }
            
            IsBusy = false;
            _selectedCommandCanExecute = true;
        }

        private async Task DownloadandShareClaimForm()
        {
            // Clears any earlier error so a stale message is not shown for this attempt.
            ErrorMessage = null;
            DownloadDocResponse claimDocumentData = null;
            DocumentListResponse list = await Task.Run(() => documentsManager.GetDocumentList());
            if (list != null && list.Documents != null)
            {
                // Picks the first document whose name contains Strings.ClaimForm, using a
                // case-sensitive substring match.
                DocumentManualDto claimDocument = list.Documents.FirstOrDefault(o => o.DocumentName.Contains(Strings.ClaimForm));
                if (claimDocument == null)
                {
                    // Stops early with an error message when no document in the list matches.
                    IsBusy = false;
                    ErrorMessage = Strings.ClaimFormError;
                    return;
                }
                claimDocumentData = await Task.Run(() => documentsManager.GetFileBytes(claimDocument.DocumentFile, true));

            }

            // Storage permission is checked after the download, so a refusal discards bytes that
            // were already fetched.
            var permissionstatus = await ZalrivioUtility.Instance.CheckStoragePermissionStatusAsync();
            if (!permissionstatus)
            {
                ErrorMessage = Strings.StoragePermissionError;
                return;
            }
            // The downloaded bytes are wrapped in a memory stream for saving; a null path is
            // treated as a failed save.
            var path = await ZalrivioUtility.Instance.SaveFileAsync(claimDocumentData.FileName, new System.IO.MemoryStream(claimDocumentData.FileBytes));
            if (path == null)
            {
                ErrorMessage = Strings.DefaultError;
                return;
            }

            // Only Android shows a toast naming the saved file. On other platforms the share
            // dialog is the only feedback.
            if (Device.RuntimePlatform == Device.Android)
            {
                UserDialogs.Toast($"{path.Name} saved in Documents Folder", Constants.ShortToastSeconds);
            }

            try
            {
                // A failure to share is only logged; ErrorMessage is left unchanged.
                await DependencyService.Get<IShare>().Show("Share", path.Name, path.Path);
            }
            catch (Exception e)
            {
                _logger.LogError(e, nameof(HomeViewModel), nameof(DownloadandShareClaimForm));
            }
            
        }

        public override void Cleanup()
        {
            base.Cleanup();
            // Re-enables card selection in case the view model is cleaned up while a handler left
            // it disabled.
            _selectedCommandCanExecute = true;
        }
    }
}
