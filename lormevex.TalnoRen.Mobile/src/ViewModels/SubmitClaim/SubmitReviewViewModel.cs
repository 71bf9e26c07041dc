/*
 * Drives the last step of a claim submission: it loads the pending submission and the user's pets,
 * then turns invoice pages and per-pet diagnoses into bindable lists, alongside a formatted date
 * range, provider and amount. Its commands submit the claim, reopen an earlier step (details,
 * documents or pets), or open one invoice page enlarged. Each handler clears CanExecuteCommands
 * while it runs, so every can-execute check here returns false until the handler sets it back at
 * its end. InitializeViewModel has to run before any command, because the handlers read
 * SessionData and _submission, which it fills.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CommonServiceLocator;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Helpers;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.Pages;
using lormevex.TalnoRen.Mobile.Pages.SubmitClaim;
using lormevex.TalnoRen.Mobile.ViewModels.ChooseImage;
using lormevex.TalnoRen.Service.Managers;
using Xamarin.Forms;
using BraraRa.Models.Responses;
using BraraRa.Models.SubmitAClaim;


namespace lormevex.TalnoRen.Mobile.ViewModels.SubmitClaim
{
    public class SubmitReviewViewModel : SubmitAClaimBaseViewModel
    {
        /// <summary>
        /// Fetched by InitializeViewModel and handed to the submitted page after a successful
        /// submit; null until initialization has run.
        /// </summary>
        private ISubmission _submission;
        readonly PetsManager _petsManager;

        private ObservableCollection<ReviewDiagnosisModel> _reviewDiagnosis;
        private ObservableCollection<ReviewDocModel> _reviewDocsList;
        private SubmitAClaimSessionData _sessionData;
        public ICommand _submitClaimCmd;
        private string _errorMessage;
        private string _dateInformation;
        private string _invoiceProvider;
        private decimal _invoiceAmount;
        /// <summary>
        /// Backing fields for commands that are created lazily on first access and then reused.
        /// </summary>
        private ICommand _editDetailsCmd;
        private ICommand _editDocsCmd;
        private ICommand _editPetsCmd;
        private ICommand _zoomDocCmd;
        private ICommand _myBackPressCmd;
        
        /// <summary>
        /// The pets manager is used only to look up pet images for the diagnosis rows.
        /// </summary>
        public SubmitReviewViewModel(PetsManager petsManager)
        {
            _petsManager = petsManager;
        }
        
        /// <summary>
        /// Rebuilds every display property from the stored submission and the given session.
        /// ErrorMessage is cleared first so a message from an earlier attempt does not stay on
        /// screen.
        /// </summary>
        public async Task InitializeViewModel(SubmitAClaimSessionData session)
        { 
            ErrorMessage = null;
            
            _submission = await SubmitAClaimManager.GetSubmission();
            
            var pets = await _petsManager.GetBasicMyPets(false);
            
            var images = new List<ReviewDocModel>();
            var diagnoses = new List<ReviewDiagnosisModel>();
            
            // One-based page counter: with three invoices the subtexts read "1 of 3 Pages", "2 of
            // 3 Pages" and "3 of 3 Pages".
            var docCount = 0;
            var docsTotal = _submission.InvoiceList.Count;
          
            foreach (var invoice in _submission.InvoiceList)
            {
                docCount ++;
                
                images.Add(new ReviewDocModel
                {
                    ImageSource = invoice.ImageSource,
                    Heading = Strings.Invoice,
                    SubText = docCount + " of " + docsTotal + " Pages",
                    SessionPageId = invoice.SessionPageId
                });
            }

            ReviewDocsList = new ObservableCollection<ReviewDocModel>(images);
            InvoiceAmount = _submission.InvoiceDetails.TotalInvoiceAmount;
            
            // Null when InvoiceDate is null, because of the null-conditional call; the "M/d/yy"
            // pattern prints month and day without zero padding and a two-digit year.
            var dateinformation = _submission.InvoiceDetails.InvoiceDate?.ConvertToZalrivioDateTime().ToString("M/d/yy");
            
            // The end date is appended only when a start string exists, giving "start -" on one
            // line and the end date on the next; an end date with no start date is dropped.
            if (_submission.InvoiceDetails.InvoiceEndDate != null && !string.IsNullOrWhiteSpace(dateinformation))
            { 
                dateinformation = dateinformation + " -\n" + _submission.InvoiceDetails.InvoiceEndDate.Value.ConvertToZalrivioDateTime().ToString("M/d/yy");
            }

            DateInformation = dateinformation;
            
            InvoiceProvider = _submission.InvoiceDetails.HospitalName;
            
            // One diagnosis row per pet in the session, kept in session order.
            foreach (var petDetails in session.PetDetails)
            {
                // An empty selection is replaced with a one-item placeholder list, so
                // diagnosisNames[0] below always has an entry.
                var diagnosisNames = petDetails.SelectDiagnosisFriendlyNames.Count > 0 ? petDetails.SelectDiagnosisFriendlyNames : new List<string> { "No Diagnosis Provided" };
                // Writes the empty string back onto the session's own pet details, so the
                // normalized value stays in SessionData and is passed on by later steps.
                petDetails.AdditionalDiagnosisDetails ??= string.Empty;
                // Pets are matched by comparing the session's PetId, converted to a string, with
                // each pet's Id.
                var pet = pets.FirstOrDefault(p => p.Id == petDetails.PetId.ToString());
                
                diagnoses.Add(new ReviewDiagnosisModel
                {
                    Heading = petDetails.PetName,
                    SubText = (petDetails.SelectDiagnosisFriendlyNames.Count > 1 ? string.Join(", ", diagnosisNames) : diagnosisNames[0]),
                    AddText = petDetails.AdditionalDiagnosisDetails,
                    ImageSource = pet.ImageResource
                });
            }
            
            ReviewDiagnosis = new ObservableCollection<ReviewDiagnosisModel>(diagnoses);

            SessionData = session;
        }

        public ObservableCollection<ReviewDiagnosisModel> ReviewDiagnosis
        {
            get => this._reviewDiagnosis;
            set => Set(nameof(ReviewDiagnosis), ref this._reviewDiagnosis, value);
        }

        public ObservableCollection<ReviewDocModel> ReviewDocsList
        {
            get => this._reviewDocsList;
            set => Set(nameof(ReviewDocsList), ref this._reviewDocsList, value);
        }
        
        public SubmitAClaimSessionData SessionData
        {
            get => this._sessionData;
            set => Set(nameof(SessionData), ref this._sessionData, value);
        } 
        
        /// <summary>
        /// Constant step number exposed to the view for this screen.
        /// </summary>
        public int CurrentNumber => 4;
        
        public ICommand SubmitClaimCmd
        {
            get
            {
                if (this._submitClaimCmd == null)
                {
                    this._submitClaimCmd = new Command(this.HandleSubmitClaimCmd, this.SubmitClaimCmdCanExecute);
                }
                return this._submitClaimCmd;
            }
        }

        private bool SubmitClaimCmdCanExecute(object arg)
        {
            return CanExecuteCommands;
        }
    
        /// <summary>
        /// Runs as an async void command handler, so every exception is caught here and turned into
        /// ErrorMessage instead of escaping.
        /// </summary>
        private async void HandleSubmitClaimCmd(object obj)
        {
            CanExecuteCommands = false;

            SetBusy(Strings.Loading);

            try
            {
                // The submit call runs on a thread-pool thread so the UI thread stays free to show
                // the busy indicator.
                var response = await Task.Run(async () => await SubmitAClaimManager.SubmitClaim());
                
                // Both a full success and a submitted-but-not-created result lead to the submitted
                // page, and the response object is passed to its view model.
                if (response.SubmittedButNotCreated || response.Success)
                {
                    var s = _submission;
                    
                    // The submitted page and its view model are resolved and initialized off the
                    // UI thread, and the finished page is returned for navigation.
                    var submitPage = await Task.Run(async () =>
                    {
                        var submittedViewModel = ServiceLocator.Current.GetInstance<SubmittedViewModel>();
                        var submittedPage = ServiceLocator.Current.GetInstance<SubmittedPage>();
                        
                        await submittedViewModel.InitializeViewModel(s, response, SessionData);
                        
                        submittedPage.BindingContext = submittedViewModel;
                        
                        return submittedPage;
                    });
                
                    NavService.ClearStackToType(typeof(HomePage));
                    await NavService.InsertAndGoBack(submitPage); 
                }
                else
                {
                    // Any other response keeps the user on this screen with the default error and
                    // no navigation.
                    ErrorMessage = Strings.DefaultError;
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "SubmitReviewViewModel", "HandleSubmitClaimCmd");
                ErrorMessage = Strings.DefaultError;
            }

            // Reached after success, failure or a caught exception, so the busy state ends and the
            // commands become usable again.
            IsBusy = false;
            CanExecuteCommands = true;
        }
        
        public string ErrorMessage
        {
            get => this._errorMessage;
            set => Set(nameof(ErrorMessage), ref this._errorMessage, value);
        }
        
        public string DateInformation
        {
            get => this._dateInformation;
            set => Set(nameof(DateInformation), ref this._dateInformation, value);
        } 
        
        public string InvoiceProvider
        {
            get => this._invoiceProvider;
            set => Set(nameof(InvoiceProvider), ref this._invoiceProvider, value);
        }
        
        /// <summary>
        /// This setter compares values itself and raises the change notice only when the amount
        /// actually changes.
        /// </summary>
        public decimal InvoiceAmount
        {
            get => this._invoiceAmount;
            set
            {
                if (this._invoiceAmount != value)
                {
                    this._invoiceAmount = value;
                    this.RaisePropertyChanged(nameof(InvoiceAmount));
                }
            }
        }
                
        public ICommand EditDetailsCmd
        {
            get
            {
                if (this._editDetailsCmd == null)
                {
                    this._editDetailsCmd = new Command(this.HandleEditDetailsCmd, this.HandleEditDetailsCmdCanExecute);
                }
                return this._editDetailsCmd;
            }
        }
        
        private bool HandleEditDetailsCmdCanExecute(object obj)
        {
            return CanExecuteCommands;
        }
        
        /// <summary>
        /// Reopens the details step, initialized from the current session so it starts from the
        /// data already entered.
        /// </summary>
        private async void HandleEditDetailsCmd(object obj)
        {
            CanExecuteCommands = false;

            SetBusy(Strings.Loading);

            try
            {
                var viewModel = ServiceLocator.Current.GetInstance<SubmitDetailsViewModel>();

                await Task.Run(async () =>
                {
                    await viewModel.InitializeViewModel(SessionData);
                });

                // Trims the navigation stack back to HomePage before pushing the earlier step; the
                // docs and pets handlers below follow the same order.
                NavService.ClearStackToType(typeof(HomePage));
                await NavService.NavigateAsync<SubmitDetailsPage, SubmitDetailsViewModel>(viewModel, true);
            }
            catch (Exception e)
            {
                Logger.LogError(e, "SubmitReviewViewModel", "HandleEditDetailsCmd");
                ErrorMessage = Strings.DefaultError;
            }

            IsBusy = false;
            CanExecuteCommands = true;
        }
        
        public ICommand EditDocsCmd
        {
            get
            {
                if (this._editDocsCmd == null)
                {
                    this._editDocsCmd = new Command(this.HandleEditDocsCmd, this.HandleEditDocsCmdCanExecute);
                }
                return this._editDocsCmd;
            }
        }

        private bool HandleEditDocsCmdCanExecute(object obj)
        {
            return CanExecuteCommands;
        }

        /// <summary>
        /// Unlike the details and pets steps, the upload step is initialized without the session
        /// data.
        /// </summary>
        private async void HandleEditDocsCmd(object obj)
        {
            CanExecuteCommands = false;

            SetBusy(Strings.Loading);

            try
            {
                var viewModel = ServiceLocator.Current.GetInstance<SubmitUploadViewModel>();

                await Task.Run(async () =>
                {
                    await viewModel.InitializeViewModel();
                });

                NavService.ClearStackToType(typeof(HomePage));
                await NavService.NavigateAsync<SubmitUploadPage, SubmitUploadViewModel>(viewModel, true);
            }
            catch (Exception e)
            {
                Logger.LogError(e, "SubmitReviewViewModel", "HandleEditDocsCmd");
                ErrorMessage = Strings.DefaultError;
            }

            IsBusy = false;
            CanExecuteCommands = true;
        }
        
        public ICommand EditPetsCmd
        {
            get
            {
                if (this._editPetsCmd == null)
                {
                    this._editPetsCmd = new Command(this.HandleEditPetsCmd, this.HandleEditPetsCmdCanExecute);
                }
                return this._editPetsCmd;
            }
        }
        
        private bool HandleEditPetsCmdCanExecute(object obj)
        {
            return CanExecuteCommands;
        }
        
        private async void HandleEditPetsCmd(object obj)
        {
            CanExecuteCommands = false;

            SetBusy(Strings.Loading);

            try
            {
                var viewModel = ServiceLocator.Current.GetInstance<SubmitSelectPetsViewModel>();

                await Task.Run(async () =>
                {
                    await viewModel.InitializeViewModel(SessionData);
                });

                NavService.ClearStackToType(typeof(HomePage));
                await NavService.NavigateAsync<SubmitSelectPetsPage, SubmitSelectPetsViewModel>(viewModel, true);
            }
            catch (Exception e)
            {
                Logger.LogError(e, "SubmitReviewViewModel", "HandleEditPetsCmd");
                ErrorMessage = Strings.DefaultError;
            }

            IsBusy = false;
            CanExecuteCommands = true;
        }
        
        public ICommand ZoomDocCmd
        {
            get
            {
                if (this._zoomDocCmd == null)
                {
                    this._zoomDocCmd = new Command(this.HandleZoomDocCmd, this.HandleZoomDocCmdCanExecute);
                }
                return this._zoomDocCmd;
            }
        }
        
        private bool HandleZoomDocCmdCanExecute(object obj)
        {
            return CanExecuteCommands;
        }

        /// <summary>
        /// The parameter is the tapped document. Anything that is not a ReviewDocModel does
        /// nothing, though commands are still disabled and then re-enabled.
        /// </summary>
        private async void HandleZoomDocCmd(object obj)
        {
            CanExecuteCommands = false;
            
            try
            {
                if (obj is ReviewDocModel doc)
                {
                    SetBusy(Strings.Loading);
                    
                    ChooseImagePage chooseImagePage = await Task.Run(async () =>
                    {
                        var page = ServiceLocator.Current.GetInstance<ChooseImagePage>();
                        var viewModel = ServiceLocator.Current.GetInstance<ChooseImageViewModel>();
                        
                        // The page image bytes are fetched by the document's session page id.
                        var image = await SubmitAClaimManager.GetPageImage(doc.SessionPageId);
                        
                        // Whenever the factory is invoked it creates a new MemoryStream over the
                        // same fetched bytes.
                        ImageSource imageSource = ImageSource.FromStream(() => { return new MemoryStream(image); });
                        
                        viewModel.InitializeViewModel(imageSource);

                        page.BindingContext = viewModel;
                        return page;
                    });
                    
                    await NavService.NavigateAsync(chooseImagePage, true);

                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "SubmitReviewViewModel", "HandleZoomDocCmd");
                // A failure here shows an alert dialog, where the other handlers set ErrorMessage
                // instead.
                await UserDialogs.AlertAsync(Strings.DefaultError, Strings.Error, Strings.OK);
            }

            CanExecuteCommands = true;
            IsBusy = false;
        }   
    
    /// <summary>
    /// Resets only the amount and the document list, writing the backing fields directly so no
    /// change notices are raised, and then runs the base cleanup.
    /// </summary>
    public override void Cleanup()
        {
            _invoiceAmount = default;
            _reviewDocsList = null;

            base.Cleanup();
        }
    
    /// <summary>
    /// A back press goes to the same handler as EditPetsCmd and returns to pet selection. The
    /// command has no can-execute delegate, but the handler still disables and re-enables
    /// CanExecuteCommands.
    /// </summary>
    public ICommand MyBackPressCmd
    {
        get
        {
            if (this._myBackPressCmd == null)
            {
                this._myBackPressCmd = new Command(HandleEditPetsCmd);
            }
            return this._myBackPressCmd;
        }
    }
    }
}
