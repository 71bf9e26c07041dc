/*
 * A view model for a renewal warning screen. InitializeViewModel must be called first with the
 * renewal date, an optional too-close flag and an optional pending change request; it fills the
 * bound display properties. ChangeCoverageCommand records whether the renewal endorsement is used,
 * then either resubmits the stored request or builds the coverage review page and navigates to it.
 * ContactUsCommand opens the contact page and CallCommand opens a tel: URI. The first two commands
 * turn off the shared CanExecuteCommands flag and show the busy state while they run.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using CommonServiceLocator;
using lormevex.TalnoRen.Domain.Helpers;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.Pages.Contact;
using lormevex.TalnoRen.Mobile.Pages.CustomizePolicy;
using lormevex.TalnoRen.Service.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.Coverage
{
    public class RenewalWarningViewModel : BaseViewModel
    {
        private readonly ILogger _logger;
        /// <summary>
        /// Set only by InitializeViewModel; when it is null, the change command goes to the review
        /// page instead of resubmitting.
        /// </summary>
        private EnterChangeCoverageRequest _originalRequest;

        public RenewalWarningViewModel(ILogger logger)
        {
            _logger = logger;
        }

        #region Variables

        private bool _tooCloseToRenewal;
        private string _renewalDescription;
        private DateTime _renewalDate;
        private string renewalDateString;
        private ICommand _changeCoverageCommand;
        private ICommand _contactUsCommand;
        private ICommand _callCommand;

        #endregion
        #region Public methods

        public void InitializeViewModel(DateTime renewalDate, bool tooClose = false, EnterChangeCoverageRequest request = null)
        {
            TooCloseToRenewal = tooClose;
            _originalRequest = request;
            RenewalDate = renewalDate;
            // Reads the field that the RenewalDate setter has just set, formatted with a two-digit
            // year after ConvertToZalrivioDateTime, so a converted date of March 5, 2025 shows as
            // 03/05/25.
            RenewalDescription = String.Format("Updating your renewal policy will show updated coverage and rates for your renewal. Changes will not take effect until {0}. New pets' waiting periods will not begin until the policy renewal.", _renewalDate.ConvertToZalrivioDateTime().ToString("MM/dd/yy"));
        }

        #endregion

        #region Observable properties

        public bool TooCloseToRenewal
        {
            get { return _tooCloseToRenewal; }
            set { Set(() => TooCloseToRenewal, ref _tooCloseToRenewal, value); }
        }

        public string RenewalDescription
        {
            get { return _renewalDescription; }
            set { Set(() => RenewalDescription, ref _renewalDescription, value); }
        }

        public DateTime RenewalDate
        {
            get { return _renewalDate; }
            set
            {
                Set(() => RenewalDate, ref _renewalDate, value);
                // Keeps RenewalDateString in step with every date assignment, using
                // DisplayDateFormat rather than the short format in the description.
                RenewalDateString = value.ConvertToZalrivioDateTime().ToString(Domain.Strings.DisplayDateFormat);
            }
        }

        public string RenewalDateString
        {
            get { return renewalDateString; }
            set
            {
                // Assigned without an equality check, so change notification is raised even when
                // the value is the same.
                renewalDateString = value;
                RaisePropertyChanged(() => RenewalDateString);
            }
        }

        #endregion

        #region Commands

        public ICommand ChangeCoverageCommand
        {
            get
            {
                if (_changeCoverageCommand == null)
                {
                    // Created once on first access; its can-execute check reads the shared
                    // CanExecuteCommands flag.
                    _changeCoverageCommand = new Command(HandleChangeCoverageCommand, ChangeCoverageCommandCanExecute);
                }

                return _changeCoverageCommand;
            }
        }

        private bool ChangeCoverageCommandCanExecute(object obj)
        {
            return CanExecuteCommands;
        }

        private async void HandleChangeCoverageCommand(object commandParam)
        {
            SetBusy(Domain.Strings.Loading);
            // While the work runs, the can-execute check returns false.
            CanExecuteCommands = false;

            try
            {
                // The whole flow runs on a background thread, which is why the navigation below is
                // posted back to the main thread.
                await Task.Run(async () =>
                {
                    // Only a parameter equal to UPDATERENEWALPOLICY turns the endorsement on. A
                    // null parameter throws here and ends in the error alert below.
                    var useEndorsement = commandParam.Equals(Domain.Strings.UPDATERENEWALPOLICY);
                    await ChangeCoverageManager.SetUSeRenewalEndorsement(useEndorsement);
                    if (_originalRequest != null)
                    {
                        await ChangeCoverageService.EnterChangeCoverage(_originalRequest, true);
                    }
                    else
                    {
                        var vm = ServiceLocator.Current.GetInstance<ReviewCoverageViewModel>();
                        await vm.InitializeViewModel();
                        var page = ServiceLocator.Current.GetInstance<ReviewNewCoveragePage>();
                        page.BindingContext = vm;
                        // Navigation is only queued here, so the task can complete before the page
                        // opens, and exceptions thrown during navigation do not reach the catch
                        // below.
                        MainThread.BeginInvokeOnMainThread(async () => await NavService.NavigateAsync(page, vm));
                    }
                });
            }
            catch (Exception ex)
            {
                // Uses the Logger property, while the call handler uses the injected _logger.
                Logger.LogError(ex, nameof(RenewalWarningViewModel), nameof(HandleChangeCoverageCommand));

                await UserDialogs.AlertAsync(Domain.Strings.DefaultError, Domain.Strings.Error,
                    Domain.Strings.OK);
            }

            // Reached after success and after the error alert, so the commands are re-enabled in
            // both cases.
            CanExecuteCommands = true;

            IsBusy = false;
        }

        public ICommand ContactUsCommand
        {
            get
            {
                if (_contactUsCommand == null)
                {
                    // Has no can-execute check, so it runs even while CanExecuteCommands is off.
                    _contactUsCommand = new Command<string>(HandleContactUsCommand);
                }

                return _contactUsCommand;
            }
        }

        private async void HandleContactUsCommand(string commandParam)
        {
            CanExecuteCommands = false;
            SetBusy(Domain.Strings.Loading);

            // The string parameter is not used.
            await NavService.NavigateAsync<ContactUsPage>();

            IsBusy = false;
            CanExecuteCommands = true;
        }

        /// <summary>
        /// Nothing in this class changes it, so the call command is always executable.
        /// </summary>
        private bool _makeCallCommandCanExecute = true;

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
                var number = (obj as string);
                // The parameter is appended as is: "5550100" gives tel:5550100, and a null or
                // non-string parameter gives just tel:. A failure to open is only logged, with no
                // alert.
                Device.OpenUri(new Uri(@"tel:" + number));
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, nameof(RenewalWarningViewModel), nameof(HandleMakeCallCommand));
            }
        }

        private bool MakeCallCommandCanExecute(object arg)
        {
            return _makeCallCommandCanExecute;
        }

        #endregion
    }
}
