/*
 * Times out an inactive signed-in session. StartTrackSessionAsync marks the session active, sets
 * an expiry time and starts a background loop that checks it every second. ExtendSession moves the
 * expiry forward. When the expiry passes while the device is not sleeping, the user is asked to
 * keep working. Signing out, or giving no answer within ten seconds, ends tracking and navigates
 * to the login page. HandleAppResume repeats the expiry check when the app resumes and restarts
 * tracking when the loop has stopped.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using CommonServiceLocator;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Mobile.Pages.Login;
using lormevex.TalnoRen.Mobile.ViewModels.Login;
using lormevex.TalnoRen.Mobile.NavigationService;
using lormevex.TalnoRen.Mobile.Services.Interfaces;
using Xamarin.Essentials;

namespace lormevex.TalnoRen.Mobile.Services
{
    public class SessionService : ISessionService
    {
        /// <summary>
        /// Filled on first use of NavService, not in the constructor.
        /// </summary>
        private INavService _navService;
        public TimeSpan SessionDuration = TimeSpan.FromMinutes(Domain.Models.Constants.SessionDurationMinutes);

        public EventHandler OnSessionExpired;
        /// <summary>
        /// Starts at the earliest file time, so it counts as expired until ExtendSession sets it.
        /// </summary>
        private DateTime sessionExpirationTime;

        public INavService NavService
        {
            get
            {
                if (_navService == null)
                {
                    _navService = ServiceLocator.Current.GetInstance<INavService>();
                }
                return _navService;
            }
        }

        /// <summary>
        /// The timer loop runs only while this is true, and EndTrackSession clearing it stops the
        /// loop at its next check.
        /// </summary>
        public bool IsSessionActive { get; private set; }

        /// <summary>
        /// Indicates that the device is sleeping. Sleep can be mis-diagnosed as inactivity.
        /// </summary>
        public bool IsSleeping { get; set; }

        /// <summary>
        /// Null until StartSessionTimerAsync first runs.
        /// </summary>
        private Task TimerTask { get; set; }
        /// <summary>
        /// A shared Instance is offered, but the public constructor still allows other instances,
        /// and each keeps its own state.
        /// </summary>
        private static readonly Lazy<SessionService> lazy = new Lazy<SessionService>(() => new SessionService());
        private CancellationToken _timerTaskCancellationToken;
        private CancellationTokenSource _timerTaskCancellationTokenSource;

        public static SessionService Instance { get { return lazy.Value; } }

        public SessionService()
        {
            sessionExpirationTime = DateTime.FromFileTimeUtc(0);
        }

        /// <summary>
        /// IsSessionActive must be set first, because ExtendSession and StartSessionTimerAsync both
        /// return early while it is false.
        /// </summary>
        public async Task StartTrackSessionAsync()
        {
            IsSessionActive = true;
            ExtendSession();
            await StartSessionTimerAsync();
        }

        public void EndTrackSession()
        {
            IsSessionActive = false;
            sessionExpirationTime = DateTime.FromFileTimeUtc(0);
        }

        /// <summary>
        /// Expiry is the local time now plus SessionDuration, and nothing changes while inactive.
        /// </summary>
        public void ExtendSession()
        {
            if (!IsSessionActive)
            {
                return;
            }
            sessionExpirationTime = DateTime.Now.Add(SessionDuration);
        }

        public async Task StartSessionTimerAsync()
        {
            if (!IsSessionActive)
            {
                return;
            }

            // Each start creates a new token source, which is the one HandleAppResume cancels.
            _timerTaskCancellationTokenSource = new CancellationTokenSource();
            _timerTaskCancellationToken = _timerTaskCancellationTokenSource.Token;

            TimerTask = Task.Run(async () =>
            {
                while (IsSessionActive)
                {
                    await Task.Delay(1000);

                    // Fires only when the expiry has passed, tracking is still on and IsSleeping
                    // is not set.
                    if (DateTime.Now > sessionExpirationTime && IsSessionActive && !IsSleeping)
                    {
                        // A separate source for each prompt, cancelled below so an unanswered
                        // dialog is dismissed.
                        var cts = new CancellationTokenSource();
                        var token = cts.Token;

                        Task.Run(() =>
                            MainThread.BeginInvokeOnMainThread(async () =>
                            {
                                try
                                {
                                    // Keep Working returns true and moves the expiry forward. Sign
                                    // Out ends tracking and opens the login page without the
                                    // fingerprint prompt.
                                    if (await UserDialogs.Instance.ConfirmAsync(Strings.InactivityLogoutMessage, Strings.InactivityTitle, Strings.KeepWorking, Strings.SignOut, token))
                                    {
                                        ExtendSession();
                                    }
                                    else
                                    {
                                        EndTrackSession();
                                        await HandleSessionEnd(false);
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }),
                            token);

                        // The dialog will auto dismiss at 10 seconds. There is a race condition here for the ExtendSession button.
                        Thread.Sleep(10000);
                        // If Keep Working was tapped within the wait, the expiry has moved forward
                        // and this check fails, so the loop goes on. Otherwise the session ends
                        // with the fingerprint prompt.
                        if (IsSessionActive && DateTime.Now > sessionExpirationTime)
                        {
                            try
                            {
                                EndTrackSession();
                                await HandleSessionEnd(true);
                                cts.Cancel();
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }, _timerTaskCancellationToken);
        }

        public async Task HandleAppResume()
        {
            if (IsSessionActive)
            {
                // An expired session ends only while the timer task has not reached a final state,
                // and that task is cancelled first.
                if (DateTime.Now > sessionExpirationTime)
                {
                    if (TimerTask.Status != TaskStatus.Canceled && TimerTask.Status != TaskStatus.Faulted && TimerTask.Status != TaskStatus.RanToCompletion)
                    {
                        _timerTaskCancellationTokenSource?.Cancel();
                        EndTrackSession();
                        await HandleSessionEnd(true);
                    }
                }
                else
                {
                    // A session that has not expired but has no running timer is restarted, which
                    // also pushes the expiry forward.
                    if (TimerTask == null
                        || TimerTask.Status == TaskStatus.Canceled
                        || TimerTask.Status == TaskStatus.Faulted
                        || TimerTask.Status == TaskStatus.RanToCompletion)
                    {
                        await StartTrackSessionAsync();
                    }
                }
            }
        }

        /// <summary>
        /// The flag is set on the login view model before the navigation stack is cleared back to
        /// the login page.
        /// </summary>
        public async Task HandleSessionEnd(bool showFingerprintPrompt)
        {
            var viewModel = ServiceLocator.Current.GetInstance<LoginViewModel>();
            viewModel.ShouldShowFingerprintPrompt = showFingerprintPrompt;
            var loginPage = ServiceLocator.Current.GetInstance<LoginPage>();
            loginPage.BindingContext = viewModel;
            MainThread.BeginInvokeOnMainThread(async () => await NavService.UnstackAllGoBack(loginPage));
        }
    }
}
