/*
 * Backs the confirmation screen shown after a coverage change or a new-policy purchase.
 * InitializeViewModel awaits the stored success data from ChangeCoverageManager, then builds the
 * payment and billing messages, the header and disclaimer, the mapped per-pet change summaries and
 * the list of newly added pets. Each result is pushed through a property setter that raises change
 * notifications, so bindings only show real values once InitializeViewModel has been awaited.
 * Three lazily created commands navigate home, to the new-pet camera page, or to the documents
 * page after loading its view model in the background.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using lormevex.TalnoRen.Mobile.Pages;
using lormevex.TalnoRen.Mobile.Pages.NewPet;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.ViewModels.Documents;
using CommonServiceLocator;
using BraraRa.Models.ChangeCoverage;
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Domain.Helpers;
using lormevex.TalnoRen.Domain;
namespace lormevex.TalnoRen.Mobile.ViewModels.Coverage
{
    public class CoverageConfirmationViewModel : BaseViewModel
    {
        /// <summary>
        /// Used only in HandleUpdatePolicyCommand to record failures while opening the documents
        /// page.
        /// </summary>
        private readonly ILogger _logger;
        string _petName;
        ImageSource _petImage;
        List<MyPet> _newPets;
        List<ChangeCoveragePetSummary> _petSummaries;
        private string _changeOnceDisclaimer;
        private string _headerText;
        private string _coverageUpdatePetName;
        private string _coverageAddedPetName;
        private string _addedPetDetails;
        private string _paymentSummary;
        private string _movingForwardMessage;
        /// <summary>
        /// Read by BackToHomeCommandCanExecute; because it starts true, the Back to Home command is
        /// enabled from the start.
        /// </summary>
        bool _backToHomeCommandCanExecute = true;

        /// <summary>
        /// Each command is created on the first read of its property and then cached, so bindings
        /// always get the same instance.
        /// </summary>
        private ICommand _backToHomeCommand;
        private ICommand _takePetPictureCmd;
        private ICommand _reviewUpdatedPolicyCommand;

        public CoverageConfirmationViewModel(ILogger logger)
        {
            _logger = logger;
        }
        public string PetName
        {
            get
            {
                if (_petName == null) { _petName = "Rover"; }
                return _petName;
            }
        }

        public ImageSource PetImage => _petImage;

        public List<MyPet> NewPets
        {
            get
            {
                return _newPets;
            }
            set
            {
                Set(nameof(NewPets), ref _newPets, value);
            }
        }

        /// <summary>
        /// A null purchaseData means an existing policy was changed; a non-null value means a new
        /// policy was bought, and it is the only source of the delayed-credit flag and date.
        /// </summary>
        public async Task InitializeViewModel(ConvertToPolicyAndPurchaseResponse purchaseData = null)
        {
            var successData = await ChangeCoverageManager.GetSuccessData();
            // Payment Summary
            bool CreditDelayed = false;
            DateTime? CreditDelayedDate = null;
            string headerTxt = Strings.SuccessEYourpolicyhas;

            if (purchaseData != null && purchaseData.PurchaseResponse.CreditDelayed)
            {
                CreditDelayed = true;
                // When the response gives no date, DateTime.MinValue is used, so CreditDelayedDate
                // is never null once CreditDelayed is true.
                CreditDelayedDate = purchaseData.PurchaseResponse.CreditDelayedDate ?? DateTime.MinValue;
            }

            // True only when neither first bill is positive and at least one is negative, i.e. the
            // change produced credits. For example, wellness -5 and insurance 0 gives true; 0 and
            // 0 gives false because the sum is zero.
            bool hasNoBill = successData.PetParentData.PolicyData.WellnessFirstBill <= 0
                            && successData.PetParentData.PolicyData.InsuranceFirstBill <= 0
                            && successData.PetParentData.PolicyData.WellnessFirstBill + successData.PetParentData.PolicyData.InsuranceFirstBill != 0;
            // Cannot be true at the same time as hasNoBill. It covers any other nonzero first
            // bill, such as wellness 10 and insurance -3, or 10 and 0. When both bills are zero,
            // both flags are false and the payment summary stays empty.
            bool hasCreditsNoCharge = !hasNoBill &&
                                    (successData.PetParentData.PolicyData.WellnessFirstBill != 0
                                    || successData.PetParentData.PolicyData.InsuranceFirstBill != 0);
            // Case-insensitive match against "monthly". Any other modality, including null, makes
            // the message below say "annually".
            var billingModality = string.Equals(successData.PetParentData.PolicyData.Modality, "monthly", StringComparison.CurrentCultureIgnoreCase);

            var paymentSummaryMsg = "";
            if (hasCreditsNoCharge)
            {
                paymentSummaryMsg = "Your one-time updates have been processed today";
                // With delayed credits, the issue date is appended; otherwise the sentence is
                // closed with a period.
                if (CreditDelayed)
                { paymentSummaryMsg += "Your credits will be issued on " + CreditDelayedDate?.ConvertToZalrivioDateTime(); }
                else
                { paymentSummaryMsg += "."; }
            }
            // Since the two flags exclude each other, at most one of these branches writes the
            // summary. Credits with no delay leave it empty.
            if (hasNoBill && CreditDelayed)
            {
                paymentSummaryMsg = "Your credits will be issued on " + CreditDelayedDate?.ConvertToZalrivioDateTime();
            }
            // "C" formats the total using the current culture's currency format.
            var movingForwardMsg = "Moving forward, your updated rate of " + successData.PetParentData.PolicyData.TotalBilledAmount.ToString("C")
                                  + " will be charged " + (billingModality ? "monthly" : "annually") + " according to your regular billing schedule.";

            this.PaymentSummary = paymentSummaryMsg;
            this.MovingForwardMessage = movingForwardMsg;
            // UI varies between existing policy changes and new policy purchases; the header and disclaimer
            // are adjusted to the type of update the user made.
            if (purchaseData == null) //existing policy change update screen:
            {
                // The header and disclaimer are replaced only for existing-policy changes. After a
                // purchase, the header keeps Strings.SuccessEYourpolicyhas and
                // ChangeOnceDisclaimer is not assigned here.
                headerTxt = "Your plan updates are listed below.";
                // The RenewalEndorsement flag chooses between the once-per-renewal wording and the
                // once-every-24-hours wording.
                ChangeOnceDisclaimer = successData.PetParentData.PolicyData.RenewalEndorsement ? "Please note you can only update your renewal policy on TalnoRen once. If you need to make other changes please contact us." : "Please note you can only update your coverage via TalnoRen once every 24 hours. If you need to make other changes please contact us.";
            }

            var petSummaries = new List<ChangeCoveragePetSummary>();
            var petChangesFromMapping = successData.PetChangesSummaries;
            foreach (var mappedPetSummary in petChangesFromMapping)
            {
                petSummaries.Add(mappedPetSummary.MapPetSummaryToChangeCoveragePetSummary());
            }
            // A fresh list is assigned rather than mutating the old one, so Set sees a new
            // reference and raises the notification.
            this.PetSummaries = petSummaries;

            // Only pets flagged IsNewPet are shown. Each gets a default image: the canine one when
            // the species equals "dog" (ignoring case), otherwise the feline one.
            List<PetData> newPetsInfo = successData.PetParentData.Pets.Where(a => a.IsNewPet).ToList();
            var newPets = new List<MyPet> { };
            foreach (var apiPet in newPetsInfo)
            {
                var newPet = new MyPet
                {
                    Name = apiPet.Name,
                    ImageResource = apiPet.Species.Equals("dog", StringComparison.CurrentCultureIgnoreCase) ? ImageSource.FromFile("caninedefault") : ImageSource.FromFile("felinedefault"),
                };
                newPets.Add(newPet);
            }
            NewPets = newPets;
            // The header is set last, after all other display properties have been filled.
            HeaderText = headerTxt;
        }

        public List<ChangeCoveragePetSummary> PetSummaries
        {
            get
            {
                return _petSummaries;
            }
            set
            {
                Set(nameof(PetSummaries), ref _petSummaries, value);
            }
        }

        public string ChangeOnceDisclaimer
        {
            get
            {
                return _changeOnceDisclaimer;
            }
            set
            {
                Set(nameof(ChangeOnceDisclaimer), ref _changeOnceDisclaimer, value);
            }
        }

        public string HeaderText
        {
            get { return _headerText; }
            set { Set(nameof(HeaderText), ref _headerText, value); }
        }

        public string CoverageUpdatePetName
        {
            get
            {
                // The getter rebuilds the text from Strings.CoverageUpdatedFor and PetName on
                // every read.
                _coverageUpdatePetName = string.Format("{0} {1}", Strings.CoverageUpdatedFor, PetName);
                return _coverageUpdatePetName;
            }
            set { _coverageUpdatePetName = value; RaisePropertyChanged(nameof(CoverageUpdatePetName)); }
        }

        public string CoverageAddedPetName
        {
            get
            {
                _coverageAddedPetName = string.Format("You added {0} as a New Pet", "Indy");
                return _coverageAddedPetName;
            }
            set { _coverageAddedPetName = value; RaisePropertyChanged(nameof(CoverageAddedPetName)); }
        }

        public string AddedPetDetails
        {
            get
            {
                _addedPetDetails = string.Format("• You’ve added a {0} old {1} dog named {2} to your policy", "6-month", "male", "Indy");
                return _addedPetDetails;
            }
            set { _addedPetDetails = value; RaisePropertyChanged(nameof(AddedPetDetails)); }
        }

        public string PaymentSummary
        {
            get
            {
                return _paymentSummary;
            }
            set
            {
                Set(nameof(PaymentSummary), ref _paymentSummary, value);
            }
        }

        public string MovingForwardMessage
        {
            get
            {
                return _movingForwardMessage;
            }
            set
            {
                Set(nameof(MovingForwardMessage), ref _movingForwardMessage, value);
            }
        }

        public ICommand BackToHomeCommand
        {
            get
            {
                if (_backToHomeCommand == null)
                {
                    // The can-execute delegate reads _backToHomeCommandCanExecute each time the
                    // Command queries it.
                    _backToHomeCommand = new Command(HandleBackToHomeCommand, BackToHomeCommandCanExecute);
                }

                return _backToHomeCommand;
            }
        }

        private async void HandleBackToHomeCommand(object obj)
        {
            await NavService.NavigateAsync<HomePage>(true);
        }

        private bool BackToHomeCommandCanExecute(object arg)
        {
            return _backToHomeCommandCanExecute;
        }

        public ICommand TakePetPictureCmd
        {
            get
            {
                if (_takePetPictureCmd == null)
                {
                    _takePetPictureCmd = new Command(HandleTakePetPictureCmd);
                }
                return _takePetPictureCmd;
            }
        }

        private void HandleTakePetPictureCmd(object obj)
        {
            // Navigation is started without being awaited, so the handler returns before the
            // camera page appears.
            NavService.NavigateAsync<NewPetCameraPage>(true);
        }

        public ICommand ReviewUpdatedPolicyCommand
        {
            get
            {
                if (_reviewUpdatedPolicyCommand == null)
                {
                    // Availability follows the base class's CanExecuteCommands flag, which the
                    // handler clears while it runs so repeated taps are ignored.
                    _reviewUpdatedPolicyCommand = new Command(HandleUpdatePolicyCommand, CanExecuteReviewCommand);
                }
                return _reviewUpdatedPolicyCommand;
            }
        }

        private bool CanExecuteReviewCommand(object arg)
        { return CanExecuteCommands; }

        /// <summary>
        /// Disables the commands and shows the busy state, builds and initializes a
        /// DocumentsViewModel off the UI thread, then navigates to DocumentsPage with that model.
        /// Both the success and failure paths restore CanExecuteCommands and IsBusy; a failure is
        /// logged and the user stays on this page.
        /// </summary>
        private async void HandleUpdatePolicyCommand(object obj)
        {
            try
            {
                CanExecuteCommands = false;
                SetBusy(Strings.Loading);

                // Resolving and initializing the model inside Task.Run keeps that loading work off
                // the UI thread. The initialized instance is returned so the documents page opens
                // with its data already loaded.
                var documentsViewModel = await Task.Run(async () =>
                {
                    var model = ServiceLocator.Current.GetInstance<DocumentsViewModel>();
                    await model.InitializeViewModel();
                    return model;
                });
                await NavService.NavigateAsync<DocumentsPage, DocumentsViewModel>(documentsViewModel, true);
                // The flags are reset only after navigation completes, so the commands stay
                // disabled for the whole transition.
                CanExecuteCommands = true;
                IsBusy = false;
            }
            catch (Exception ex)
            {
                CanExecuteCommands = true;
                IsBusy = false;
                _logger.LogError(ex, nameof(CoverageConfirmationViewModel), nameof(HandleUpdatePolicyCommand));
            }
        }
    }
}
