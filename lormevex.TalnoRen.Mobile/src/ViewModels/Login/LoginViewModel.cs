/*
 * Drives the sign-in screen. It holds the typed credentials, the remember-me flag and the
 * biometric state, and it exposes sign-in, fingerprint, forgot-password and register commands.
 * Each command handler first clears CanExecuteCommands and shows a busy message. It then passes
 * through CheckVersionStatusCheck, which runs the server-status and API-version check once and
 * reuses that result, before doing its own work. Sign-in, whether from typed credentials or from
 * stored ones after biometric confirmation, goes through RunLoginSequence. That method turns the
 * server's response into an error message or, on success, saves account data to secured storage
 * and navigates to home, the policy picker or the forced password reset page. The constructor
 * restores a remembered username, and InitializeViewModel must then be awaited to learn whether
 * biometrics are available.
 */
using AutoMapper;
using CommonServiceLocator;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Domain.Resources;
using lormevex.TalnoRen.Mobile.Pages;
using lormevex.TalnoRen.Mobile.Pages.Home;
using lormevex.TalnoRen.Mobile.Pages.Login;
using lormevex.TalnoRen.Mobile.Services;
using lormevex.TalnoRen.Mobile.Validation;
using lormevex.TalnoRen.Mobile.Validation.Interfaces;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Managers;
using lormevex.TalnoRen.Service.Repositories.Interfaces;
using lormevex.TalnoRen.Service.Security;
using BraraRa.Models.Lib.Authentication;
using BraraRa.Models.Requests;
using Plugin.DeviceInfo;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Xamarin.Essentials;
using Xamarin.Forms;
using lormevex.TalnoRen.Mobile.NavigationService;
using lormevex.TalnoRen.Mobile.ViewModels.AppOffline;

namespace lormevex.TalnoRen.Mobile.ViewModels.Login
{
    /// <summary>
    /// Uses the base class's Set, RaisePropertyChanged, SetBusy, IsBusy, NavService and
    /// CanExecuteCommands; all four commands' CanExecute checks read that one shared
    /// CanExecuteCommands flag.
    /// </summary>
    public class LoginViewModel : BaseViewModel
    {
        #region fields
        /// <summary>
        /// Injected services; _securedStorage holds the usernames, password, fingerprint flags and
        /// current policy that sign-in reads and writes.
        /// </summary>
        private readonly ISecuredStorage _securedStorage;
        private readonly ILoginConnector _loginConnector;
        private readonly PolicyManager _policyManager;
        private readonly ICacheRepository _cacheRepository;
        private ILogger _logger;
        private readonly INavService _navService;

        private string _errorMessage;
        private bool _rememberMe;
        private string _fingerprintIconID;
        private string _entryUserName;
        private string _alertMessage;
        private string _entryPassword;
        private ICommand _buttonSignInCmd;
        private bool _showFingerPrint;
        /// <summary>
        /// Local-auth label text set by SpawnShowFingerprint and inserted into the biometric setup
        /// prompts; it stays null until InitializeViewModel has run on a device with biometrics.
        /// </summary>
        private string _authenticationMethod;
        private ICommand _fingerprintCmd;
        private ICommand _forgotPasswordCmd;
        private ICommand _registerCmd;
        #endregion

        #region ctor
        public LoginViewModel(ISecuredStorage securedStorage, ILoginConnector loginConnector, PolicyManager policyManager, ICacheRepository cacheRepository, ILogger logger, INavService navService)
        {
            _logger = logger;
            _navService = navService;
            _securedStorage = securedStorage;
            _loginConnector = loginConnector;
            _policyManager = policyManager;
            _cacheRepository = cacheRepository;

            CreateValidations();
            // Validations are built first. CheckRememberMe may set EntryUserName, whose setter
            // reads ButtonSignInCmd, and that getter creates the command on first use and sets
            // CanExecuteCommands to true.
            CheckRememberMe();
        }
        #endregion

        /// <summary>
        /// Must be awaited after construction before ShowFingerPrint, FingerprintIconID or the
        /// setup prompt text are relied on, since a constructor cannot await the device query.
        /// </summary>
        public async Task InitializeViewModel()
        {
            await SpawnShowFingerprint();
        }
        #region LoginViews

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { Set(ref _errorMessage, value); }
        }
        public bool RememberMe
        {
            get { return _rememberMe; }
            set { Set(ref _rememberMe, value); }
        }
        /// <summary>
        /// Nothing in this class sets it to true. ShowFingerPrintPrompt prompts only while it is
        /// true and clears it first, so each true setting yields at most one prompt.
        /// </summary>
        public bool ShouldShowFingerprintPrompt { get; set; }

        /// <summary>
        /// Fetched from DependencyService on every read and never raises a change notification.
        /// </summary>
        public string AuthenticationHelperService
        {
            get
            {
                return DependencyService.Get<IAuthenticationHelperService>().GetLoacalAuthLabelText();
            }
        }

        public string FingerprintIconID
        {
            get
            {
                return _fingerprintIconID;
            }
            set
            {
                _fingerprintIconID = value;
                RaisePropertyChanged(nameof(FingerprintIconID));
            }
        }

        public string EntryUserName
        {
            get
            {
                return _entryUserName;
            }
            set
            {
                if (_entryUserName != value)
                {
                    _entryUserName = value;
                    // Only non-empty input is trimmed; null and empty are stored as given.
                    // Example: setting " jo " stores "jo". The inequality test above compares the
                    // untrimmed value, so later setting "jo " still counts as a change and
                    // notifies again.
                    if (!string.IsNullOrEmpty(_entryUserName))
                    {
                        _entryUserName = _entryUserName.Trim();
                    }
                    RaisePropertyChanged(nameof(EntryUserName));
                    ((Command)ButtonSignInCmd).ChangeCanExecute();
                }
            }
        }
        private bool _entryUserNameEnabled = true;
        public bool EntryUserNameEnabled
        {
            get => _entryUserNameEnabled;
            set => Set(ref _entryUserNameEnabled, value);
        }
        public string AlertMessage
        {
            get => _alertMessage;
            set => Set(ref _alertMessage, value);
        }

        public string EntryPassword
        {
            get { return _entryPassword; }
            set
            {
                // Unlike the username, the password is not trimmed, so surrounding spaces are
                // kept.
                if (_entryPassword != value)
                {
                    _entryPassword = value;
                    RaisePropertyChanged(nameof(EntryPassword));
                    ((Command)ButtonSignInCmd).ChangeCanExecute();
                }
            }
        }

        public ValidationObject<string> UsernameValidation { get; set; }
        public ValidationObject<string> PasswordValidation { get; set; }

        /// <summary>
        /// Both rules reject null, empty or whitespace-only text; their messages are carried by
        /// UsernameValidation and PasswordValidation.
        /// </summary>
        void CreateValidations()
        {
            UsernameValidation = new ValidationObject<string>();
            UsernameValidation.Rules.Add(new StringIsNotNullOrWhitespaceRule { ValidationMessage = "Please enter your Username" });
            PasswordValidation = new ValidationObject<string>();
            PasswordValidation.Rules.Add(new StringIsNotNullOrWhitespaceRule { ValidationMessage = "Please enter your Password" });
        }

        bool Validate()
        {
            bool isValid = true;
            // Putting the Validate call before && isValid makes both validations run even when the
            // first fails, so both fields get their messages; swapping the operands would skip the
            // password check after a username failure.
            isValid = UsernameValidation.Validate(EntryUserName) && isValid;
            isValid = PasswordValidation.Validate(EntryPassword) && isValid;
            return isValid;
        }

        public ICommand ButtonSignInCmd
        {
            get
            {
                if (_buttonSignInCmd is null)
                {
                    _buttonSignInCmd = new Command(HandleButtonSignInCmd, ButtonSignInCmdCanExecute);
                    // The first read of this property enables every command that checks the shared
                    // flag.
                    CanExecuteCommands = true;
                }
                return _buttonSignInCmd;
            }
        }
        private bool ButtonSignInCmdCanExecute(object arg)
        {
            return CanExecuteCommands;
        }

        /// <summary>
        /// Set when the user accepts biometric setup; HandleSuccessfulLogin then stores the
        /// password and switches fingerprint login on.
        /// </summary>
        private bool SavePasswordAndFingerprint { get; set; }
        async void HandleButtonSignInCmd(object obj)
        {
            CanExecuteCommands = false;
            SetBusy(Strings.ValidatingCredentials);
            // The version check runs on a worker thread because it blocks on a task and calls the
            // server synchronously. Validation runs only when the check passes, because &&
            // short-circuits.
            if (await Task.Run(() => { return CheckVersionStatusCheck(); }) && Validate())
            {
                // Setup is offered only when the device supports biometrics, setup was not already
                // accepted, fingerprint login is off and the user was never offered it;
                // ShowFingerprintSetup records the offer.
                if (ShowFingerPrint && !SavePasswordAndFingerprint && !_securedStorage.GetUseFingerprint() && !_securedStorage.GetUserOfferedFingerPrint())
                {
                    var showFingerPrint = await ShowFingerprintSetup();
                    SavePasswordAndFingerprint = showFingerPrint;
                }
                // Sign-in proceeds even if the user declines; the answer only decides what
                // HandleSuccessfulLogin stores.
                await RunLoginSequence(EntryUserName, EntryPassword);
            }
            // Restored whatever the outcome; RunLoginSequence resets the same state itself.
            IsBusy = false;
            CanExecuteCommands = true;

        }

        /// <summary>
        /// Shared by typed and biometric sign-in. The server call runs on a worker thread, and a
        /// null response only leaves ErrorMessage cleared. Any exception, including the one thrown
        /// below when no policies come back, is logged and ends the sequence with no message shown.
        /// </summary>
        private async Task RunLoginSequence(string _username, string _password)
        {
            CanExecuteCommands = false;
            SetBusy(Strings.ValidatingCredentials);
            ErrorMessage = null;
            try
            {
                ClientLoginResponse response = await Task.Run(() => LoginTask(_username, _password));
                if (response != null)
                {
                    switch (response.Response)
                    {
                        case SignInResponse.Unauthenticated:
                            ErrorMessage = Strings.Unauthenticated;
                            break;
                        case SignInResponse.Success:
                            await HandleSuccessfulLogin(_username, _password);
                            // An empty current policy id means none has been chosen yet. A single
                            // policy is saved and used at once, several send the user to
                            // PolicyPage to choose one, and none aborts the sign-in.
                            if (_securedStorage.GetCurrentPolicyId() == Guid.Empty)
                            {
                                var policyIdMapping = GetPolicyIds();
                                if (policyIdMapping == null || policyIdMapping.Count == 0)
                                {
                                    throw new Exception("Unable to retrieve policy id and numbers.");
                                }
                                else if (policyIdMapping.Count == 1)
                                {
                                    _securedStorage.SaveCurrentPolicyPair(policyIdMapping.First());
                                    await GoToHomePage();
                                }
                                else
                                {
                                    await NavService.InsertAndGoBack(ServiceLocator.Current.GetInstance<PolicyPage>());
                                }

                            }
                            else
                            {
                                await GoToHomePage();
                            }
                            break;
                        case SignInResponse.Failed:
                            ErrorMessage = Strings.Failed;
                            break;
                        case SignInResponse.SuccessButPasswordExpired:
                            ErrorMessage = Strings.PasswordExpired;
                            break;
                        case SignInResponse.ActivationSent:
                            ErrorMessage = Strings.ActivationSent;
                            break;
                        // An unknown account gets the same message as a failed sign-in.
                        case SignInResponse.AccountDoesNotExists:
                            ErrorMessage = Strings.Failed;
                            break;

                        // An inactive account is shown the activation-sent message.
                        case SignInResponse.Inactive:
                            ErrorMessage = Strings.ActivationSent;
                            break;
                        case SignInResponse.LockedOut:
                            ErrorMessage = Strings.LockedOut;
                            break;
                        case SignInResponse.SuccessButForcePasswordReset:
                            // Session tracking and storage run as for a success, and then the
                            // forced password reset page replaces the screen instead of home.
                            await HandleSuccessfulLogin(_username, _password);
                            await NavService.InsertAndGoBack(ServiceLocator.Current.GetInstance<ForceNewPasswordPage>());
                            break;
                        case SignInResponse.Errored:
                            ErrorMessage = Strings.DefaultError;
                            break;
                        // Unlisted responses leave ErrorMessage null.
                        default:
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogError(e, nameof(LoginViewModel), nameof(RunLoginSequence));
            }
            IsBusy = false;
            CanExecuteCommands = true;
        }

        /// <summary>
        /// Returns null when reading PolicyIdandNumbers throws, and the caller treats that the same
        /// as an empty mapping.
        /// </summary>
        private IDictionary<Guid, string> GetPolicyIds()
        {
            IDictionary<Guid, string> policyIdMapping = null;
            try
            {
                policyIdMapping = _policyManager.PolicyIdandNumbers;
            }
            catch (Exception e)
            {
                Logger.LogError(e, nameof(LoginViewModel), nameof(RunLoginSequence));
            }
            return policyIdMapping;
        }

        /// <summary>
        /// Starts session tracking and clears stored account details before writing the new
        /// username. It finishes by invalidating every cache item and resetting the policy manager,
        /// so the GetPolicyIds call that follows in the success path reads from a reset manager.
        /// </summary>
        private async Task HandleSuccessfulLogin(string username, string password)
        {
            await SessionService.Instance.StartTrackSessionAsync();
            _securedStorage.RemoveAccountDetails();
            _securedStorage.SetUsername(username);
            if (SavePasswordAndFingerprint)
            {
                _securedStorage.SetUsernameFingerprint(username);
                _securedStorage.SetPassword(password);
                _securedStorage.SetUseFingerprint(true);
            }
            // When RememberMe is off, an empty string is stored; CheckRememberMe treats that as no
            // remembered user because it tests IsNullOrWhiteSpace.
            if (RememberMe)
            {
                _securedStorage.SetRememberedUsername(username);
            }
            else
            {
                _securedStorage.SetRememberedUsername("");
            }
            await Task.Run(async () => { await _cacheRepository.InvalidateAllItems(); _policyManager.ResetManager(); });
        }

        private ClientLoginResponse LoginTask(string username, string password)
        {
            // The request always sends RememberMe as true, whatever the RememberMe property holds;
            // that property only governs the locally remembered username.
            return _loginConnector.RequestSignIn(new LoginModel { Password = password, UserName = username, RememberMe = true });
        }

        #endregion

        #region Show FingerPrint
        public bool ShowFingerPrint
        {
            get
            {
                return _showFingerPrint;
            }
            set
            {
                if (_showFingerPrint != value)
                {
                    _showFingerPrint = value;
                    RaisePropertyChanged(nameof(ShowFingerPrint));
                }
            }
        }

        /// <summary>
        /// The icon id and label are fetched only when biometrics are available, so on other
        /// devices FingerprintIconID and _authenticationMethod stay null.
        /// </summary>
        private async Task SpawnShowFingerprint()
        {
            ShowFingerPrint = await CrossFingerprint.Current.IsAvailableAsync(true);
            if (ShowFingerPrint)
            {
                FingerprintIconID = DependencyService.Get<IAuthenticationHelperService>().GetLocalAuthIconId();
                _authenticationMethod = DependencyService.Get<IAuthenticationHelperService>().GetLoacalAuthLabelText();
            }
        }
        public ICommand FingerprintCmd
        {
            get
            {
                if (_fingerprintCmd is null)
                {
                    _fingerprintCmd = new Command(HandleFingerprintCmd, FingerprintCmdCanExecute);
                }
                return _fingerprintCmd;
            }
        }
        private bool FingerprintCmdCanExecute(object arg)
        {
            return CanExecuteCommands;
        }

        /// <summary>
        /// Automatic prompt path. It needs both the one-shot flag and fingerprint login switched on
        /// in storage; a successful scan signs in with the stored fingerprint username and
        /// password. Exceptions from the prompt or the sign-in are discarded.
        /// </summary>
        public async Task ShowFingerPrintPrompt()
        {
            try
            {
                if (ShouldShowFingerprintPrompt && _securedStorage.GetUseFingerprint())
                {
                    ShouldShowFingerprintPrompt = false;
                    var request = new AuthenticationRequestConfiguration("Authenticate", Strings.ConfirmFingerprint);
                    var result = await CrossFingerprint.Current.AuthenticateAsync(request);
                    if (result.Authenticated)
                    {
                        await RunLoginSequence(_securedStorage.GetUsernameFingerprint(), _securedStorage.GetPassword());
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Unlike the sign-in button, this path ignores ShowFingerPrint and the offered flag. If
        /// fingerprint login is off, it only asks about setup and records the answer without
        /// signing in; otherwise it authenticates and signs in with the stored credentials.
        /// </summary>
        async void HandleFingerprintCmd(object obj)
        {
            SetBusy(Strings.Loading);
            CanExecuteCommands = false;
            if (await Task.Run(() => { return CheckVersionStatusCheck(); }))
            {
                if (!_securedStorage.GetUseFingerprint())
                {
                    var showFingerPrint = await ShowFingerprintSetup();
                    SavePasswordAndFingerprint = showFingerPrint;
                }
                else
                {
                    var request = new AuthenticationRequestConfiguration("Authenticate", Strings.ConfirmFingerprint);
                    var result = await CrossFingerprint.Current.AuthenticateAsync(request);
                    if (result.Authenticated)
                    {
                        await RunLoginSequence(_securedStorage.GetUsernameFingerprint(), _securedStorage.GetPassword());
                    }

                }
            }
            IsBusy = false;
            CanExecuteCommands = true;
        }
        #endregion

        #region private helpers

        /// <summary>
        /// Initializes the HomeViewModel taken from the service locator on a worker thread and
        /// waits for it to finish before HomePage replaces the current page.
        /// </summary>
        private async Task GoToHomePage()
        {
            var vm = ServiceLocator.Current.GetInstance<HomeViewModel>();
            await Task.Run(async () => { await vm.InitializeViewModel(); });
            await NavService.InsertAndGoBack(ServiceLocator.Current.GetInstance<HomePage>());
        }

        #endregion

        #region Forgot Password
        public ICommand ForgotPasswordCmd
        {
            get
            {
                if (_forgotPasswordCmd is null)
                {
                    _forgotPasswordCmd = new Command(HandleForgotPasswordCmd, ForgotPasswordCmdCanExecute);
                }
                return _forgotPasswordCmd;
            }
        }

        private bool ForgotPasswordCmdCanExecute(object arg)
        {
            return CanExecuteCommands;
        }

        async void HandleForgotPasswordCmd(object obj)
        {
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);
            if (await Task.Run(() => { return CheckVersionStatusCheck(); }))
            {
                // The command parameter picks the mode: the string "Password" maps to true and
                // anything else to false. AutoMapper then builds the PwdRecoveryViewModel handed
                // to the page from that bool.
                var vm = Mapper.Map<bool, PwdRecoveryViewModel>(obj.ToString() == "Password");

                await NavService.NavigateAsync<PwdRecoveryPage, PwdRecoveryViewModel>(vm, true);
            }
            IsBusy = false;
            CanExecuteCommands = true;
        }
        #endregion

        #region Register
        public ICommand RegisterCmd
        {
            get
            {
                if (_registerCmd is null)
                {
                    _registerCmd = new Command(HandleRegisterCmd, RegisterCmdCanExecute);
                }
                return _registerCmd;
            }
        }

        private bool RegisterCmdCanExecute(object arg)
        {
            return CanExecuteCommands;
        }

        async void HandleRegisterCmd(object obj)
        {
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);
            if (await Task.Run(() => { return CheckVersionStatusCheck(); }))
            {
                // RegisterPage opens only when the version check passes, and no view model is
                // passed to it.
                await NavService.NavigateAsync<RegisterPage>(true);
            }
            IsBusy = false;
            CanExecuteCommands = true;
        }
        #endregion
        /// <summary>
        /// Built on first read from the device's app version and cached, e.g. version 2.3 gives
        /// "Version 2.3".
        /// </summary>
        public string CurrentVersion
        {
            get
            {
                if (_currentVersion is null)
                {
                    var version = CrossDeviceInfo.Current.AppVersion;
                    var build = CrossDeviceInfo.Current.AppBuild;
                    _currentVersion = $"Version {version}";
                }

                return _currentVersion;
            }
        }

        /// <summary>
        /// Once this holds a task, CheckVersionStatusCheck reuses its result instead of checking
        /// again, so every later command sees the first outcome.
        /// </summary>
        public Task<CheckVersionResponse> CheckVersionTask { get; set; }

        /// <summary>
        /// Synchronous and normally run on worker threads, so navigation is queued onto the main
        /// thread. App offline gives Errored plus AppOfflinePage, a forced update gives
        /// ForceUpdate, and otherwise Success is set. A connection failure gives Errored plus
        /// NetworkOfflinePage when navigateToOfflinePage is true. Any other exception is logged and
        /// returns a response with no flag set, which CheckVersionStatusCheck lets pass.
        /// </summary>
        public CheckVersionResponse CheckVersion(bool navigateToOfflinePage = true)
        {
            var response = new CheckVersionResponse();
            var svc = ServiceLocator.Current.GetInstance<IPortalBaseConnector>();
            var alertConnector = ServiceLocator.Current.GetInstance<IAlertServerConnector>();
            try
            {
                var serverStatus = alertConnector.GetAppServerStatus();
                if (serverStatus.AppOffline)
                {
                    SetBusy(Strings.Loading);
                    CanExecuteCommands = false;
                    var offlinePage = ServiceLocator.Current.GetInstance<AppOfflinePage>();
                    var vm = ServiceLocator.Current.GetInstance<AppOfflineViewModel>();
                    offlinePage.BindingContext = vm;
                    // The offline view model is initialized with the server status before its page
                    // is queued for display.
                    vm.InitializeViewModel(serverStatus);
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        await _navService.InsertAndGoBack(offlinePage);
                    });
                    // Busy state is reset straight after queuing navigation, without waiting for
                    // it, because BeginInvokeOnMainThread only schedules the call.
                    IsBusy = false;
                    CanExecuteCommands = true;
                    response.Errored = true;
                    return response;
                }
                // Clears any earlier alert when the server no longer asks for one.
                AlertMessage = serverStatus.ShowAlert ? serverStatus.AlertMessage : null;
                // Sends the platform name, the build string and only the major version, e.g.
                // version 3.4.1 is sent as "3".
                var result = svc.CheckApiVersion(new ApiVersionRequest { Platform = DeviceInfo.Platform.ToString(), BuildNumber = AppInfo.BuildString, VersionNumber = AppInfo.Version.Major.ToString() });
                if (result.ForceUpdate)
                {
                    response.ForceUpdate = true;
                }
                else
                {
                    response.Success = true;
                }
            }
            catch (ConnectionException)
            {
                response.Errored = true;
                if (navigateToOfflinePage)
                {
                    SetBusy(Strings.Loading);
                    CanExecuteCommands = false;
                    var offlinePage = ServiceLocator.Current.GetInstance<NetworkOfflinePage>();
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        await _navService.InsertAndGoBack(offlinePage);
                    });
                    IsBusy = false;
                    CanExecuteCommands = true;
                }
            }
            catch (Exception e)
            {
                _logger.LogError(e, nameof(LoginViewModel), nameof(CheckVersion));
            }
            return response;
        }
        /// <summary>
        /// Cache behind CurrentVersion; null until first read.
        /// </summary>
        public string _currentVersion;

        #region Generic Tasks
        /// <summary>
        /// Blocks on CheckVersionTask, which is why every caller wraps it in Task.Run.
        /// Task.FromResult runs CheckVersion at once on the calling thread, whereas a task assigned
        /// from outside may still be running and is waited on here. A forced update shows an alert
        /// and blocks the command, and an error blocks it silently, since CheckVersion has already
        /// queued any offline page.
        /// </summary>
        private bool CheckVersionStatusCheck()
        {
            if (CheckVersionTask is null)
            {
                CheckVersionTask = Task.FromResult(CheckVersion());
            }
            CheckVersionTask.Wait();
            if (CheckVersionTask.Result.ForceUpdate)
            {
                UserDialogs.Alert(Strings.AppStoreUpdate);
                return false;
            }else if (CheckVersionTask.Result.Errored)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Called from the constructor so a remembered username fills the entry and ticks
        /// RememberMe before the page shows.
        /// </summary>
        private void CheckRememberMe()
        {
            var username = _securedStorage.GetRememberedUsername();
            if (!string.IsNullOrWhiteSpace(username))
            {
                RememberMe = true;
                EntryUserName = username;
            }
            else
            {
                RememberMe = false;
            }
        }
        //if we return false then the user does not want to enable fingerprint/faceid
        private async Task<bool> ShowFingerprintSetup()
        {
            bool showFingerprint = false;
            await CrossFingerprint.Current.GetAvailabilityAsync();
            // On iOS, when setup was never offered, the system biometric prompt is itself the
            // opt-in, so a successful scan counts as yes. Elsewhere, or once offered, a confirm
            // dialog asks with OK and No thanks.
            if (Device.RuntimePlatform == "iOS" && !_securedStorage.GetUserOfferedFingerPrint())
            {
                var request = new AuthenticationRequestConfiguration("Authenticate", string.Format(Strings.Byenablingfingerprint, _authenticationMethod));
                var result = await CrossFingerprint.Current.AuthenticateAsync(request);
                showFingerprint = result.Authenticated;

            }
            else
            {
                showFingerprint = await UserDialogs.ConfirmAsync(string.Format(Strings.Byenablingfingerprint, _authenticationMethod),
                    string.Format(Strings.ByenablingfingerprintTitle, _authenticationMethod), "OK", Strings.NoThanks);
            }
            // Recorded whatever the answer, so the sign-in button will not offer setup again.
            _securedStorage.SetUserOfferedFingerPrint(true);


            return showFingerprint;
        }
        #endregion
    }
}
