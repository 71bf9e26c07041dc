/*
 * Runs the entry checks for the change-coverage flow and sends the user to the page that fits the
 * result. ValidateSession and EnterChangeCoverage both ask the manager for a session, then check
 * the session state, then the policy status, then whether a renewal must be set.
 * EnterChangeCoverage then goes on to choose between the acknowledgement, customize and review
 * pages. Every page and view model comes from the service locator and is bound before navigation.
 * Navigation is queued on the main thread, so each method returns before the page appears.
 * Failures are handled by HandleInvalidSessionState, HandleInvalidPolicyState and
 * NavigateToErrorPage, and exceptions are logged and routed to the error page.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using CommonServiceLocator;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Domain.Resources;
using lormevex.TalnoRen.Mobile.NavigationService;
using lormevex.TalnoRen.Mobile.Pages;
using lormevex.TalnoRen.Mobile.Pages.Coverage;
using lormevex.TalnoRen.Mobile.Pages.Contact;
using lormevex.TalnoRen.Mobile.Pages.CustomizePolicy;
using lormevex.TalnoRen.Mobile.Pages.NewPet;
using lormevex.TalnoRen.Mobile.Services.Interfaces;
using lormevex.TalnoRen.Mobile.ViewModels.Coverage;
using lormevex.TalnoRen.Mobile.ViewModels.NewPetAdd;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Managers;
using BraraRa.Models.ChangeCoverage.Enums;
using BraraRa.Models.Responses;
using Xamarin.Essentials;

namespace lormevex.TalnoRen.Mobile.Services
{
    /// <summary>
    /// Reports results by navigating, not by return values, except for the boolean from
    /// ValidateSession.
    /// </summary>
    public class ChangeCoverageService : IChangeCoverageService
    {
        /// <summary>
        /// Set once by the constructor. Pages and view models are not injected here; they are
        /// resolved from the service locator at each use.
        /// </summary>
        private readonly INavService _navService;
        private readonly IChangeCoverageManager _changeCoverageManager;
        private readonly ILogger _logger;
        private readonly IUserDialogs _userDialogs;

        public ChangeCoverageService(INavService navService, IChangeCoverageManager changeCoverageManager, ILogger logger, IUserDialogs userDialogs)
        {
            _logger = logger;
            _navService = navService;
            _changeCoverageManager = changeCoverageManager;
            _userDialogs = userDialogs;
        }

        /// <summary>
        /// Validates session, updates ampersand HideWellness setting, then validated policy. if all good, returns true
        /// </summary>
        public async Task<bool> ValidateSession()
        {
            try
            {
                // Validation return one of 5 different states and we need to validate
                var response = await _changeCoverageManager.ValidateSession();
                // Any state other than Valid is routed to its own page, and false tells the caller
                // not to continue.
                if (response.SessionState != SessionState.Valid)
                {
                    await HandleInvalidSessionState(response.SessionState);
                    return false;
                }

                // This is set before the policy check, so the flag is updated even when the policy
                // then turns out invalid.
                CommonServiceLocator.ServiceLocator.Current.GetInstance<PolicyManager>().HideWellness = response.PolicyStatus.HideWellness;

                // A session can be started while the policy has got into a bad state...so peform a validation here before continuing
                var policyStatus = response.PolicyStatus;
                if (!policyStatus.Valid)
                {
                    HandleInvalidPolicyState(policyStatus);
                    return false;
                }

                // Passes false for the flag that HandleInvalidPolicyState sets to true in the
                // TooCloseToRenewal case, and passes no request.
                if (response.RenewalNeedsSet)
                {
                    var viewModel = CommonServiceLocator.ServiceLocator.Current.GetInstance<RenewalWarningViewModel>();
                    var renewalPage = CommonServiceLocator.ServiceLocator.Current.GetInstance<RenewalWarningPage>();
                    viewModel.InitializeViewModel(response.PolicyStatus.RenewalDate, false);
                    renewalPage.BindingContext = viewModel;
                    // The navigation is only queued, so false comes back to the caller before the
                    // renewal page is shown.
                    MainThread.BeginInvokeOnMainThread(async () => await _navService.NavigateAsync(renewalPage, true));
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Logs the class and method names with the exception, and no rethrow follows.
                _logger.LogError(ex, nameof(ChangeCoverageService), nameof(ValidateSession));

                // Something is wrong when loading or creating the session, go to Error Page
                NavigateToErrorPage(Strings.ChangeCoverageDefaultErrorTitle, Strings.ChangeCoverageDefaultErrorMessage, true);
                return false;
            }

            // Reached only when the session is Valid, the policy is valid and no renewal needs
            // setting.
            return true;
        }

        /// <summary>
        /// Popup to prompt retry. get data, check for renewal then continue processing
        /// </summary>
        /// <param name="request">
        /// Keeps track of request data when user cancels renewal or is too late so
        /// they can retry after set appropriately and then enter change coverage with the same request details
        /// </param>
        public async Task EnterChangeCoverage(EnterChangeCoverageRequest request, bool forceFirstEntry = false)
        {
            // Any exception in the loading, summary or view-model steps below ends in the catch
            // and the default error page.
            try
            {
                // Load existing or new Session (will throw on network connection loss)
                var sessionResponse = await _changeCoverageManager.LoadOrCreateSession();

                // The same three checks as in ValidateSession run against this response: session
                // state, then policy status, then renewal.
                var response = sessionResponse.ValidateResponse;

                // Note: This should never happen, but just in case....
                if (response.SessionState != SessionState.Valid)
                {
                    await HandleInvalidSessionState(response.SessionState);
                    return;
                }


                // Authoritatively validate policy and pet 
                var policyStatus = response.PolicyStatus;
                if (!policyStatus.Valid)
                {
                    HandleInvalidPolicyState(policyStatus);
                    return;
                }

                if (response.RenewalNeedsSet)
                {
                    var viewModel = CommonServiceLocator.ServiceLocator.Current.GetInstance<RenewalWarningViewModel>();
                    var renewalPage = CommonServiceLocator.ServiceLocator.Current.GetInstance<RenewalWarningPage>();
                    // A non-null request goes to the renewal view model, so the same request
                    // details can be used to enter again after the renewal is set.
                    if (request != null)
                    {
                        viewModel.InitializeViewModel(response.PolicyStatus.RenewalDate, false, request);
                    }
                    else
                    {
                        viewModel.InitializeViewModel(response.PolicyStatus.RenewalDate, false);
                    }

                    renewalPage.BindingContext = viewModel;
                    MainThread.BeginInvokeOnMainThread(async () => await _navService.NavigateAsync(renewalPage, true));
                    return;
                }

                // A null request matches no entry point below, so it lands on the review page.
                if ((sessionResponse.FirstEntry || forceFirstEntry) && request?.EntryPoint == ChangeCoverageEntryPoint.HomePage)
                {
                    // Shows the new-pet acknowledgement page only for a HomePage entry on a first
                    // entry. For example, with FirstEntry false, forceFirstEntry true and
                    // EntryPoint HomePage, this branch is still taken.
                    var vm = CommonServiceLocator.ServiceLocator.Current.GetInstance<NewPetAckViewModel>();
                    var page = CommonServiceLocator.ServiceLocator.Current.GetInstance<NewPetAckPage>();
                    await vm.InitializeViewModel();
                    page.BindingContext = vm;
                    MainThread.BeginInvokeOnMainThread(async () => await _navService.NavigateAsync(page, true));
                    return;
                }

                // Always 0 on this path, so both review-page fallbacks open at the first index.
                var petIndex = 0;

                // Let's check summary to see if this is an EditPet and we should just go straight to CustomizeCoverage
                if (request?.EntryPoint == ChangeCoverageEntryPoint.EditPetDetails)
                {
                    // Get our summary data
                    var summary = await _changeCoverageManager.GetSummaryData();
                    // Matches on PetId, but the customize page is then opened by the pet's
                    // PetIndex.
                    var pet = summary.PetParentData.Pets.FirstOrDefault(a => a.PetId == request.PetId);
                    // A matching pet skips the review page and goes straight to customizing
                    // coverage.
                    if (pet != null)
                    {
                        await NavigateToCustomizePage(pet.PetIndex);
                        return;
                    }
                    else
                    {
                        // An EditPetDetails request whose PetId is not in the summary falls back
                        // to the review page.
                        var reviewModel = CommonServiceLocator.ServiceLocator.Current.GetInstance<ReviewCoverageViewModel>();
                        await reviewModel.InitializeViewModel(petIndex);
                        var reviewPage = CommonServiceLocator.ServiceLocator.Current.GetInstance<ReviewNewCoveragePage>();
                        reviewPage.BindingContext = reviewModel;
                        MainThread.BeginInvokeOnMainThread(async () => await _navService.NavigateAsync<ReviewNewCoveragePage, ReviewCoverageViewModel>(reviewPage, reviewModel, true));
                    }
                }
                else
                {
                    // Any other entry point, and a null request, ends here.
                    var reviewModel = CommonServiceLocator.ServiceLocator.Current.GetInstance<ReviewCoverageViewModel>();
                    await reviewModel.InitializeViewModel(petIndex);
                    var reviewPage = CommonServiceLocator.ServiceLocator.Current.GetInstance<ReviewNewCoveragePage>();
                    reviewPage.BindingContext = reviewModel;
                    MainThread.BeginInvokeOnMainThread(async () => await _navService.NavigateAsync<ReviewNewCoveragePage, ReviewCoverageViewModel>(reviewPage, reviewModel, true));
                }
            }
            catch (Exception ex)
            {
                // Unlike ValidateSession, nothing is returned, so the error page is the only sign
                // of failure.
                _logger.LogError(ex, nameof(ChangeCoverageService), nameof(EnterChangeCoverage));

                // Something is wrong when loading or creating the session, go to Error Page
                NavigateToErrorPage(Strings.ChangeCoverageDefaultErrorTitle, Strings.ChangeCoverageDefaultErrorMessage, true);
            }
        }

        // Will navigate to CustomizePage or Dialog box if it cannot be navigated to
        public async Task NavigateToCustomizePage(int petIndex)
        {
            // InitializeViewModel returns false when the pet's coverage cannot be edited here, and
            // a dialog is shown instead of the page.
            var editViewModel = CommonServiceLocator.ServiceLocator.Current.GetInstance<CustomizeCoverageViewModel>();
            if (await editViewModel.InitializeViewModel(petIndex))
            {
                var editPage = CommonServiceLocator.ServiceLocator.Current.GetInstance<CustomizePolicyPage>();
                editPage.BindingContext = editViewModel;
                MainThread.BeginInvokeOnMainThread(async () => await _navService.NavigateAsync(editPage, true));
            }
            else
            {
                // Contact Us is passed as the confirm button and OK as the cancel button, so
                // result is true only when Contact Us is tapped.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    var result = await _userDialogs.ConfirmAsync("Your pet has a coverage type that cannot be changed via TalnoRen, we apologize for this inconvenience. Please contact us for help.",
                    "Unable to Process Request",
                    Strings.ContactUs,
                    Strings.OK);
                    if (result)
                    {
                        await _navService.NavigateAsync<ContactUsPage>(true);
                    }
                });
            }
        }

        /// <summary>
        /// Used by the catch blocks and by both state handlers. allowContactUs is passed through to
        /// the error view model.
        /// </summary>
        public void NavigateToErrorPage(string title, string message, bool allowContactUs)
        {
            var errorPage = CommonServiceLocator.ServiceLocator.Current.GetInstance<ChangeCoverageErrorPage>();
            var errorModel = CommonServiceLocator.ServiceLocator.Current.GetInstance<ChangeCoverageErrorViewModel>();
            errorModel.InitializeVieWModel(title, message, allowContactUs);
            errorPage.BindingContext = errorModel;
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                // Pops back to HomePage first, so the error page is pushed directly above home
                // rather than over the flow's pages.
                await _navService.UnstackToType(typeof(HomePage));
                await _navService.NavigateAsync(errorPage, true);
            });
        }

        /// <summary>
        /// Called only for states other than Valid, so Valid falls to the default branch as well.
        /// </summary>
        private async Task HandleInvalidSessionState(SessionState sessionState)
        {
            switch (sessionState)
            {
                // User has already submitted, Go to Submitted Page
                case SessionState.Converted:
                    // Converted means the change was already submitted, so the confirmation page
                    // is shown, with null passed to its view model.
                    var confirmationViewModel = CommonServiceLocator.ServiceLocator.Current.GetInstance<CoverageConfirmationViewModel>();
                    await confirmationViewModel.InitializeViewModel(null);
                    var confirmationPage = CommonServiceLocator.ServiceLocator.Current.GetInstance<CoverageConfirmationPage>();
                    confirmationPage.BindingContext = confirmationViewModel;
                    MainThread.BeginInvokeOnMainThread(async () => await _navService.NavigateAsync(confirmationPage, true));
                    break;

                // Something is wrong when loading or creating the session, go to Error Page
                case SessionState.Errored:
                    // Errored and NotFound both show the default error page with Contact Us
                    // allowed.
                    NavigateToErrorPage(Strings.ChangeCoverageDefaultErrorTitle, Strings.ChangeCoverageDefaultErrorMessage, allowContactUs: true);
                    break;

                // Something is wrong with the session, go to Error Page
                case SessionState.NotFound:
                    NavigateToErrorPage(Strings.ChangeCoverageDefaultErrorTitle, Strings.ChangeCoverageDefaultErrorMessage, allowContactUs: true);
                    break;

                // Uses the parameterless InitializeViewModel, not the petIndex overload used in
                // EnterChangeCoverage.
                default:
                    // Change Coverage or other state issue, go to Your Policy Page
                    var model = CommonServiceLocator.ServiceLocator.Current.GetInstance<ReviewCoverageViewModel>();
                    await model.InitializeViewModel();
                    var page = CommonServiceLocator.ServiceLocator.Current.GetInstance<ReviewNewCoveragePage>();
                    page.BindingContext = model;
                    MainThread.BeginInvokeOnMainThread(async () => await _navService.NavigateAsync(page, true));
                    break;
            }
        }

        /// <summary>
        /// Synchronous, because every branch only queues its navigation.
        /// </summary>
        private void HandleInvalidPolicyState(GetPolicyStatusResponse policyStatus)
        {
            switch (policyStatus.PolicyState)
            {
                //  Too late..update renewal and then continue
                case PolicyState.TooCloseToRenewal:
                    {
                        var viewModel = CommonServiceLocator.ServiceLocator.Current.GetInstance<RenewalWarningViewModel>();
                        var renewalPage = CommonServiceLocator.ServiceLocator.Current.GetInstance<RenewalWarningPage>();

                        // Passes true here, where the RenewalNeedsSet paths pass false.
                        viewModel.InitializeViewModel(policyStatus.RenewalDate, true);
                        renewalPage.BindingContext = viewModel;
                        MainThread.BeginInvokeOnMainThread(async () => await _navService.NavigateAsync(renewalPage, true));
                    }
                    break;
                case PolicyState.CurrentPolicyIdDoesNotMatch:
                    // These named policy states pass allowContactUs false. Unknown also passes
                    // false, while the unnamed default below passes true.
                    NavigateToErrorPage(Strings.ChangeCoverageDefaultErrorTitle, Strings.ChangeCoverageDefaultErrorMessage, false);
                    break;
                case PolicyState.PendingEndorsementPresent:
                    NavigateToErrorPage(Strings.PendingChangesErrorTitle, Strings.PendingChangesErrorMessage, false);
                    break;
                case PolicyState.NoPolicyFound:
                    NavigateToErrorPage(Strings.ChangeCoverageDefaultErrorTitle, Strings.ChangeCoverageDefaultErrorMessage, false);
                    break;
                case PolicyState.Unknown:
                    NavigateToErrorPage(Strings.ChangeCoverageDefaultErrorTitle, Strings.ChangeCoverageDefaultErrorMessage, false);
                    break;
                case PolicyState.InFailedBilling:
                    NavigateToErrorPage(Strings.FailedBillingErrorTitle, Strings.FailedBillingErrorMessage, false);
                    break;
                case PolicyState.PayrollDeductPolicy:
                    NavigateToErrorPage(Strings.PayrollDeductErrorTitle, Strings.PayrollDeductErrorMessage, false);
                    break;

                default:
                    // Something is wrong with the policy, go to Error Page
                    NavigateToErrorPage(Strings.ChangeCoverageDefaultErrorTitle, Strings.ChangeCoverageDefaultErrorMessage, allowContactUs: true);
                    break;
            }
        }
    }
}
