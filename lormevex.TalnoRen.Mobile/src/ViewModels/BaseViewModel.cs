/*
 * Gives derived view models a shared busy indicator, a command-enable flag, a refresh hook and
 * lazily resolved services. SetBusy and the IsBusy and IsBusyText properties raise change
 * notifications through MVVM Light's Set, so bound overlays update. RefreshPageIfNecessaryAsync
 * skips its first call. On later calls it shows the busy state, runs the overridable
 * RefreshViewModel on the thread pool, and clears the busy flag whether the reload succeeds or
 * throws.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using lormevex.TalnoRen.Domain;
using Xamarin.Forms;
using GalaSoft.MvvmLight;
using CommonServiceLocator;
using lormevex.TalnoRen.Mobile.NavigationService;
using lormevex.TalnoRen.Mobile.Services.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;

namespace lormevex.TalnoRen.Mobile.ViewModels
{
    /// <summary>
    /// Base for all view models: services resolve lazily from the service locator on first use, so
    /// the container must be built before any of these getters run.
    /// </summary>
    public abstract class BaseViewModel : ViewModelBase
    {
        /// <summary>
        /// Each backing field stays null until its getter first runs, then holds the resolved
        /// instance for the life of this view model. Nothing here resets these fields, so a view
        /// model keeps whatever the container returned at first use.
        /// </summary>
        private INavService _navService;
        private IChangeCoverageService _changeCoverageService;
        private lormevex.TalnoRen.Service.Interfaces.IChangeCoverageManager _changeCoverageManager;
        private lormevex.TalnoRen.Service.Interfaces.ISubmitAClaimManager _submitAClaimManager;
        private IMessageBoxService _messageBoxService;
        private ISubmitAClaimService _submitAClaimService;
        private IApiService _apiService;
        private IUserDialogs _userDialogs;
        private ILogger _logger;
        /// <summary>
        /// Command CanExecute callbacks read this flag; handlers clear it while working to block
        /// double taps.
        /// </summary>
        protected bool CanExecuteCommands { get; set; } = true;

        /// <summary>
        /// Stays false until the first RefreshPageIfNecessaryAsync call, so the first appearance
        /// skips refreshing because the page was just initialized.
        /// </summary>
        protected bool PageHasBeenLoaded;

        #region Global Services
        public INavService NavService
        {
            get
            {
                // The null check is the only guard, so if the locator returns null, the next read
                // asks it again.
                if (_navService == null)
                {
                    _navService = ServiceLocator.Current.GetInstance<INavService>();
                }
                return _navService;
            }
        }

        public IChangeCoverageService ChangeCoverageService
        {
            get
            {
                if (_changeCoverageService == null)
                {
                    _changeCoverageService = ServiceLocator.Current.GetInstance<IChangeCoverageService>();
                }
                return _changeCoverageService;
            }
        }

        public lormevex.TalnoRen.Service.Interfaces.IChangeCoverageManager ChangeCoverageManager
        {
            get
            {
                if (_changeCoverageManager == null)
                {
                    _changeCoverageManager = ServiceLocator.Current.GetInstance<lormevex.TalnoRen.Service.Interfaces.IChangeCoverageManager>();
                }
                return _changeCoverageManager;
            }
        }

        public lormevex.TalnoRen.Service.Interfaces.ISubmitAClaimManager SubmitAClaimManager
        {
            get
            {
                if (_submitAClaimManager == null)
                {
                    _submitAClaimManager = ServiceLocator.Current.GetInstance<lormevex.TalnoRen.Service.Interfaces.ISubmitAClaimManager>();
                }
                return _submitAClaimManager;
            }
        }

        public IMessageBoxService MessageBoxService
        {
            get
            {
                if (_messageBoxService == null)
                {
                    _messageBoxService = ServiceLocator.Current.GetInstance<IMessageBoxService>();
                }
                return _messageBoxService;
            }
        }

        public ISubmitAClaimService SubmitAClaimService
        {
            get
            {
                if (_submitAClaimService == null)
                {
                    _submitAClaimService = ServiceLocator.Current.GetInstance<ISubmitAClaimService>();
                }
                return _submitAClaimService;
            }
        }

        public IApiService ApiService
        {
            get
            {
                if (_apiService == null)
                {
                    _apiService = ServiceLocator.Current.GetInstance<IApiService>();
                }
                return _apiService;
            }
        }

        public IUserDialogs UserDialogs
        {
            get
            {
                if (_userDialogs == null)
                {
                    _userDialogs = ServiceLocator.Current.GetInstance<IUserDialogs>();
                }
                return _userDialogs;
            }
        }

        public ILogger Logger
        {
            get
            {
                if (_logger == null)
                {
                    _logger = ServiceLocator.Current.GetInstance<ILogger>();
                }
                return _logger;
            }
        }
        #endregion

        /// <summary>
        /// The flag is set before the text, so listeners on IsBusy may briefly see the previous
        /// message. Callers clear IsBusy directly, and IsBusyText keeps its last value until the
        /// next SetBusy.
        /// </summary>
        public void SetBusy(string loadingMessage)
        {
            IsBusy = true;
            IsBusyText = loadingMessage;
        }

        private bool _isBusy;
        public bool IsBusy
        {
            get => _isBusy;
            // Set compares against the current value and raises PropertyChanged only on a change,
            // so calling SetBusy while already busy notifies only for the text.
            set { Set(() => IsBusy, ref _isBusy, value); }
        }

        private string _isBusyText;
        public string IsBusyText
        {
            get => _isBusyText;
            set { Set(() => IsBusyText, ref _isBusyText, value); }
        }

        /// <summary>
        /// First call only marks the page loaded; later calls reload on a worker thread with the
        /// busy overlay shown.
        /// </summary>
        public async Task RefreshPageIfNecessaryAsync()
        {
            try
            {
                if (PageHasBeenLoaded)
                {
                    // The overlay is shown on the calling thread before the reload moves to the
                    // thread pool.
                    SetBusy(Strings.Loading);

                    // If RefreshViewModel throws, the catch below clears IsBusy.
                    await Task.Run(async () => { await RefreshViewModel(); });

                    // The await resumes on the caller's synchronization context, so when this is
                    // called from the UI thread the overlay is cleared there.
                    IsBusy = false;
                }
                else
                {
                    // Example: the first appearance sets the flag and returns without reloading.
                    // The second and every later appearance take the branch above and call
                    // RefreshViewModel.
                    PageHasBeenLoaded = true;
                }
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed, so an awaiting caller never sees a
                // refresh failure and only sees the overlay go away.
                Logger.LogError(e, nameof(BaseViewModel), nameof(RefreshPageIfNecessaryAsync));
                IsBusy = false;
            }
        }

        /// <summary>
        /// Default is a no-op; Yield just makes the method genuinely asynchronous.
        /// </summary>
        protected virtual async Task RefreshViewModel()
        {
            // Overrides need not call this base version, which does no work.
            await Task.Yield();
        }
    }
}
