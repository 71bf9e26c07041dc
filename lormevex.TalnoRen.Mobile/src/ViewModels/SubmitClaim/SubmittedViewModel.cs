/*
 * Shows the confirmation screen after a claim submission. It builds one summary card per session
 * pet, with the hospital name and the invoice date or date range. It also writes a message whose
 * last span is a tappable "My Claims" link. InitializeViewModel builds cards only when both the
 * submission and the response are present; otherwise the list stays empty and the message switches
 * to its no-claims text. Three commands leave the screen: My Claims loads the claims overview,
 * Start Another reopens the submit page, and Back to Home returns to the root. Each command
 * disables commands and shows the busy state while it runs.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CommonServiceLocator;
using BraraRa.Models.Responses;
using BraraRa.Models.SubmitAClaim;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Helpers;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.Pages;
using lormevex.TalnoRen.Mobile.Pages.SubmitClaim;
using lormevex.TalnoRen.Mobile.ViewModels.ClaimStatus;
using lormevex.TalnoRen.Service.Managers;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.SubmitClaim
{
    public class SubmittedViewModel : BaseViewModel
    {
        /// <summary>
        /// Submission kept from InitializeViewModel; it supplies the invoice details shown on each
        /// card.
        /// </summary>
        private ISubmission _submission;


        private readonly PetsManager _petsManager;
        private readonly ClaimsManager _claimsManager;

        private ICommand _gotoMyClaimsCmd;

        private ICommand _startAnotherCmd;


        private ICommand _backToHomeCmd;
        public FormattedString _hardAtWork;
        private ObservableCollection<ClaimFormModel> _claimsList;

        public SubmittedViewModel(PetsManager petsManager, ClaimsManager claimsManager)
        {
            _petsManager = petsManager;
            _claimsManager = claimsManager;
        }

        /// <summary>
        /// ClaimsList is replaced with a new collection on every call, so cards never accumulate
        /// across calls.
        /// </summary>
        public async Task InitializeViewModel(ISubmission submission, CreateClaimsAndCloseSessionResponse response, SubmitAClaimSessionData session)
        {
            _submission = submission;

            ClaimsList = new ObservableCollection<ClaimFormModel>();

            if (_submission != null && response != null)
            {
                // One card is built for every entry in session.PetDetails, not only the selected
                // ones. First throws if no loaded pet has a matching Id.
                var pets = await _petsManager.GetBasicMyPets(true);
                foreach (var pet in session.PetDetails)
                {
                    // Each date is converted with ConvertToZalrivioDateTime and formatted as
                    // MM/dd/yy. A missing invoice date leaves EditTextLine3 null.
                    var claimForm = new ClaimFormModel
                    {
                        ImageSource = pets.First(a => a.Id == pet.PetId.ToString()).ImageResource,
                        EditTextLine1 = $"Claim for {pet.PetName}",
                        EditTextLine2 = _submission.InvoiceDetails.HospitalName,
                        EditTextLine3 = _submission.InvoiceDetails.InvoiceDate?.ConvertToZalrivioDateTime().ToString("MM/dd/yy")
                        
                    };
                    // When an end date exists, it is appended to give a range of the form
                    // "MM/dd/yy - MM/dd/yy".
                    if (_submission.InvoiceDetails.InvoiceEndDate != null)
                    {
                        claimForm.EditTextLine3 = claimForm.EditTextLine3 + " - " + _submission.InvoiceDetails.InvoiceEndDate.Value.ConvertToZalrivioDateTime().ToString("MM/dd/yy");
                    }
                    ClaimsList.Add(claimForm);
                }
            }


            // The message is built from three spans: status text, a space, and the link. The
            // status text depends on whether any cards were built.
            HardAtWork = new FormattedString();
            HardAtWork.Spans.Add(new Span { Text = ClaimsList.Count > 0 ? Strings.Werehardatwork : Strings.WerehardatworkNoClaimsCreated });
            HardAtWork.Spans.Add(new Span { Text = " " });
            // The link color comes from the application resource "IconLightBlue".
            HardAtWork.Spans.Add(new Span { Text = Strings.MyClaimsP, ForegroundColor = (Color)Application.Current.Resources["IconLightBlue"] });
            var gotomyClaims = new TapGestureRecognizer
            {
                Command = GotoMyClaimsCmd,
                NumberOfTapsRequired = 1
            };
            // The tap recognizer goes only on the last span, so only the "My Claims" text is
            // tappable. Reading GotoMyClaimsCmd here creates the command if it does not exist yet.
            HardAtWork.Spans.Last().GestureRecognizers.Add(gotomyClaims);
        }

        public ICommand GotoMyClaimsCmd
        {
            get
            {
                if (_gotoMyClaimsCmd == null)
                {
                    _gotoMyClaimsCmd = new Command(HandleGotoMyClaimsCmd, GotoMyClaimsCmdCanExecute);
                }
                return _gotoMyClaimsCmd;
            }
        }

        private bool GotoMyClaimsCmdCanExecute(object arg)
        {
            return CanExecuteCommands;
        }

        /// <summary>
        /// On success, the stack is cleared down to HomePage before the overview is pushed, so
        /// going back from the overview lands on the home page.
        /// </summary>
        private async void HandleGotoMyClaimsCmd(object obj)
        {
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);


            // Claims are fetched and the overview view model is built off the UI thread. A failure
            // keeps the user on this screen and restores busy state and commands.
            try
            {
                var vm = await Task.Run(async () => { 
                    var data = await _claimsManager.GetClaimsList();

                    var overviewViewModel = ServiceLocator.Current.GetInstance<ClaimsOverviewViewModel>();
                    overviewViewModel.InitializeViewModel(data);
                    return overviewViewModel;
                });

                NavService.ClearStackToType(typeof(HomePage));
                await NavService.NavigateAsync<ClaimsOverviewPage, ClaimsOverviewViewModel>(vm, true);
            }
            catch (Exception ex)
            {
                // The user stays on this screen and may try again.
                Logger.LogError(ex, nameof(SubmittedViewModel), nameof(HandleGotoMyClaimsCmd));
            }
            finally
            {
                // The finally block restores busy state and commands after both success and
                // failure.
                IsBusy = false;
                CanExecuteCommands = true;
            }
        }

        public ICommand StartAnotherCmd
        {
            get
            {
                if (_startAnotherCmd == null)
                {
                    _startAnotherCmd = new Command(HandleStartAnotherCmd, StartAnotherCmdCanExecute);
                }
                return _startAnotherCmd;
            }
        }

        private bool StartAnotherCmdCanExecute(object arg)
        {
            return CanExecuteCommands;
        }

        /// <summary>
        /// Clears the stack down to HomePage and then pushes the submit page, which starts a new
        /// claim from the home page.
        /// </summary>
        private async void HandleStartAnotherCmd(object obj)
        {
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);

            NavService.ClearStackToType(typeof(HomePage));
            await NavService.NavigateAsync<SubmitAClaimPage>(true);
            IsBusy = false;
            CanExecuteCommands = true;
        }

        public ICommand BackToHomeCmd
        {
            get
            {
                if (_backToHomeCmd == null)
                {
                    _backToHomeCmd = new Command(HandleBackToHomeCmd, BackToHomeCmdCanExecute);
                }
                return _backToHomeCmd;
            }
        }

        private bool BackToHomeCmdCanExecute(object arg)
        {
            return CanExecuteCommands;
        }

        /// <summary>
        /// Returns to the navigation root and then re-enables commands.
        /// </summary>
        private async void HandleBackToHomeCmd(object obj)
        {
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);

            await NavService.GotoRootAsync();

            IsBusy = false;
            CanExecuteCommands = true;
        }

        public FormattedString HardAtWork
        {
            get => _hardAtWork;
            set => Set(nameof(HardAtWork), ref _hardAtWork, value);
        }

        /// <summary>
        /// Fixed step number 4, one after the pet selection step.
        /// </summary>
        public int CurrentNumber => 4;

        public ObservableCollection<ClaimFormModel> ClaimsList
        {
            get => _claimsList;
            set => Set(nameof(ClaimsList), ref _claimsList, value);
        }

        /// <summary>
        /// Drops the card list through the field, so no property change is raised, and then runs
        /// the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _claimsList = null;
            base.Cleanup();
        }

    }
}
