/*
 * Walks the user through reviewing an uploaded claim form or invoice one page at a time, asking
 * one question per step and binding the left, right and center buttons to whatever that step
 * needs. InitializeViewModel loads the page, its image and the submission data, then BuildQuestion
 * sets the question text and button commands for the current value of _currentStep. The command
 * handlers clear CanExecuteCommands and show a busy state while they run, then restore both at the
 * end. When a page is reviewed or removed, HandleNavigation either re-initializes for the next
 * page or returns to the upload page, and the Back handler reverses that path. InitializeChangePet
 * reuses the same flow but jumps straight to pet selection, and its _changingPet flag makes any
 * exit go back to the upload page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Domain.Resources;
using lormevex.TalnoRen.Mobile.Pages.SubmitClaim;
using BraraRa.Models.SubmitAClaim;
using BraraRa.Models.SubmitAClaim.Enums;
using Xamarin.Forms;
using File = BraraRa.Models.SubmitAClaim.File;
using Page = BraraRa.Models.SubmitAClaim.Page;

namespace lormevex.TalnoRen.Mobile.ViewModels.SubmitClaim
{
    /// <summary>
    /// Holds per-page review state; one instance is re-initialized for each page of the same
    /// document instead of being recreated.
    /// </summary>
    public class SubmitConfirmImageViewModel : SubmitAClaimBaseViewModel
    {
        private InvoiceOrClaim _currentInvoiceOrClaim;
        /// <summary>
        /// One-based number of the page under review, kept in step with _currentPage and used to
        /// decide whether there is a next or previous page.
        /// </summary>
        private int _currentPageNumber;
        private bool _invoicePresent;
        private Page _currentPage;
        private Document _currentDocument;
        /// <summary>
        /// Index of the question being shown: claim forms use 0 to 4, invoices use 0 and 1; reset
        /// to 0 on every page load.
        /// </summary>
        private int _currentStep;
        /// <summary>
        /// Set only by InitializeChangePet; while true, both Back and a finished review leave the
        /// page flow instead of moving between pages.
        /// </summary>
        private bool _changingPet;
        /// <summary>
        /// Step at which Back leaves the page rather than stepping back: PetSelectionStep for a
        /// barcoded claim page, otherwise 0.
        /// </summary>
        private int _firstStep;
        /// <summary>
        /// Matches the pet selection case in BuildQuestion and is the target of
        /// RedirectToPetSelectionCommand.
        /// </summary>
        private const int PetSelectionStep = 4;

        /// <summary>
        /// Initializes the view model
        /// </summary>
        public async Task InitializeViewModel(Document document, InvoiceOrClaim claimOrInvoice,
            int? currentPage = default)
        {
            // Reloading with a page number is also how the view moves between pages, so the step
            // is reset here for each page.
            _currentDocument = document;
            _currentInvoiceOrClaim = claimOrInvoice;
            _currentStep = 0;
            if (document.Pages.Count == 1)
            {
                PageTitle = _currentInvoiceOrClaim == InvoiceOrClaim.ClaimForm
                    ? Strings.UploadedClaimForm
                    : Strings.UploadedInvoice;
                _currentPage = document.Pages.First();
                _currentPageNumber = 1;
            }
            else
            {
                // Page numbers are one-based; for example, currentPage 3 on a five-page document
                // selects Pages[2] and formats the title from Strings.XofN with 3 and 5. A missing
                // value falls back to page 1.
                _currentPageNumber = currentPage ?? 1;
                PageTitle = Strings.Page + " " + string.Format(Strings.XofN, _currentPageNumber, document.Pages.Count);
                _currentPage = document.Pages[_currentPageNumber - 1];
            }

            //make sure doccategory is set
            _currentPage.DocumentCategory = _currentInvoiceOrClaim == InvoiceOrClaim.ClaimForm
                ? DocumentCategory.ClaimForm
                : DocumentCategory.Invoice;

            var submission = await SubmitAClaimManager.GetSubmission();

            if (_currentInvoiceOrClaim == InvoiceOrClaim.ClaimForm)
            {
                // Only claim forms need the pet list, and the page's current PetId is passed along
                // with the submission.
                PetList = await SubmitAClaimManager.GetPetDetails(submission, _currentPage.PetId);
            }
            else
            {
                _invoicePresent = (submission.InvoiceList != null && submission.InvoiceList.Count > 0);
            }

            var imageBytes = await SubmitAClaimManager.GetPageImage(document.Id, _currentPage.Id);
            // The lambda opens a fresh MemoryStream over the same bytes each time it is called, so
            // the image can be read more than once.
            TheImage = ImageSource.FromStream(() => { return new MemoryStream(imageBytes); });
            // Runs last because it needs _currentPage, PetList and the reset step; for a barcoded
            // claim page it moves the step straight to pet selection.
            BuildQuestion();
        }

        /// <summary>
        /// Asks for confirmation, then deletes the whole document's file and navigates back;
        /// declining leaves everything as it was.
        /// </summary>
        protected override async void HandleCancelButtonCmd(object obj)
        {
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);

            try
            {
                var header = new ConfirmConfig
                {
                    OkText = Strings.ConfirmCancelUpload,
                    CancelText = Strings.CancelCancelUpload,
                    Title = Strings.CancelUploadTitle,
                    Message = Strings.CancelUploadConfirmation
                };

                if (await UserDialogs.ConfirmAsync(header))
                {
                    try
                    {
                        // A failed delete is only logged, and navigation back still happens.
                        await Task.Run(async () =>
                        {
                            await SubmitAClaimManager.DeleteFile(new File
                            {
                                FileName = _currentDocument.Name, FileId = _currentDocument.Id
                            });
                        });
                    }
                    catch (Exception lostEx)
                    {
                        Logger.LogError(lostEx, "SubmitAClaimBaseViewModel", "HandleCancelButtonCmd");
                    }

                    await NavService.GoBack();
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e, "SubmitAClaimBaseViewModel", "HandleCancelButtonCmd");
            }

            // Reached whether or not the dialog or navigation threw, so the view is never left
            // busy.
            IsBusy = false;
            CanExecuteCommands = true;
        }

        private ICommand _backButtonCmd;

        /// <summary>
        /// Hides the base command with one created lazily, whose CanExecute simply reports
        /// CanExecuteCommands.
        /// </summary>
        public new ICommand BackButtonCmd
        {
            get
            {
                if (_backButtonCmd == null)
                {
                    _backButtonCmd = new Command(HandleBackButtonCmd, BackButtonCmdCanExecute);
                }

                return _backButtonCmd;
            }
        }

        protected bool BackButtonCmdCanExecute(object obj)
        {
            return CanExecuteCommands;
        }

        protected async void HandleBackButtonCmd(object obj)
        {
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);
            // At the first step, or when only changing the pet, Back leaves this page; otherwise
            // it steps back through the questions on the same page.
            if ((_currentStep == _firstStep) || _changingPet)
            {
                // From page 1, or in change-pet mode, Back returns to the upload page; otherwise
                // it reloads the previous page at step 0, for example page 3 goes to page 2.
                if ((_currentPageNumber == 1) || _changingPet)
                {
                    await NavService.UnstackToType(typeof(SubmitUploadPage));
                }
                else
                {
                    await Task.Run(async () =>
                    {
                        // The field is decremented before the call, so it already holds the new
                        // page number when InitializeViewModel runs.
                        await InitializeViewModel(_currentDocument, _currentInvoiceOrClaim, --_currentPageNumber);
                    });
                }
            }
            else
            {
                _currentStep--;
                // Only the pet selection step shows the list, so stepping back from it hides the
                // list.
                if (ShowPetList)
                {
                    ShowPetList = false;
                }

                BuildQuestion();
            }

            IsBusy = false;
            CanExecuteCommands = true;
        }

        private string _pageTitle;

        public string PageTitle
        {
            set => Set(ref _pageTitle, value);
            get => _pageTitle;
        }

        private ImageSource _theImage;

        public ImageSource TheImage
        {
            set => Set(ref _theImage, value);
            get => _theImage;
        }

        private string _errorMessage;

        public string ErrorMessage
        {
            set => Set(ref _errorMessage, value);
            get => _errorMessage;
        }

        private SubmitAClaimPet _selectedPet;

        /// <summary>
        /// Picking a pet clears the error, then shows the pet's StatusDescription as the error if
        /// it has one; that non-default error stops HandlePetSelected from continuing until another
        /// pet is chosen.
        /// </summary>
        public new SubmitAClaimPet SelectedPet
        {
            set
            {
                ErrorMessage = null;
                if (Set(ref _selectedPet, value) && (value != null) && !string.IsNullOrWhiteSpace(value.StatusDescription))
                {
                    ErrorMessage = value.StatusDescription;
                }
            }
            get => _selectedPet;
        }

        private IList<SubmitAClaimPet> _petList;

        public IList<SubmitAClaimPet> PetList
        {
            set => Set(ref _petList, value);
            get => _petList;
        }

        private bool _showPetList;

        public bool ShowPetList
        {
            set => Set(ref _showPetList, value);
            get => _showPetList;
        }

        private string _question;

        public string Question
        {
            set => Set(ref _question, value);
            get => _question;
        }

        private string _leftButtonText;

        public string LeftButtonText
        {
            set => Set(ref _leftButtonText, value);
            get => _leftButtonText;
        }

        private string _rightButtonText;

        public string RightButtonText
        {
            set => Set(ref _rightButtonText, value);
            get => _rightButtonText;
        }

        private ICommand _leftButtonCommand;

        public ICommand LeftButtonCommand
        {
            set => Set(ref _leftButtonCommand, value);
            get => _leftButtonCommand;
        }

        private ICommand _rightButtonCommand;

        public ICommand RightButtonCommand
        {
            set => Set(ref _rightButtonCommand, value);
            get => _rightButtonCommand;
        }

        private ICommand _centerButtonCommand;

        public ICommand CenterButtonCommand
        {
            set => Set(ref _centerButtonCommand, value);
            get => _centerButtonCommand;
        }

        /// <summary>
        /// Final action for the invoice "same invoice" step: marks the page reviewed, saves it,
        /// then moves on.
        /// </summary>
        private async void HandleProceedCommand(object obj)
        {
            if (!CanExecuteCommands) return;
            CanExecuteCommands = false;
            SetBusy(Strings.Uploading);
            try
            {
                // Only a blank error or the generic DefaultError lets the user proceed, so a
                // failure on an earlier attempt can still be retried.
                if (string.IsNullOrWhiteSpace(ErrorMessage) || (ErrorMessage == Strings.DefaultError))
                {
                    ErrorMessage = null;
                    await HandleReviewCompletion();
                    await HandleNavigation();
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "SubmitConfirmImageViewModel", "HandleProceedCommand");
                // Any failure in saving or navigating leaves the user on the page with the generic
                // error.
                ErrorMessage = Strings.DefaultError;
            }

            IsBusy = false;
            CanExecuteCommands = true;
        }

        private ICommand BuildProceedCommand()
        {
            return new Command(HandleProceedCommand);
        }

        /// <summary>
        /// Offered at most steps; removes the current page by id and then navigates as if the page
        /// were finished.
        /// </summary>
        private async void HandleRemovePageCommand(object obj)
        {
            if (!CanExecuteCommands) return;
            ShowPetList = false;
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);
            try
            {
                ErrorMessage = null;
                // Runs with the current page number unchanged, so HandleNavigation decides from
                // that number whether another page follows.
                await Task.Run(async () => { await SubmitAClaimManager.RemovePage(_currentPage.Id); });
                await HandleNavigation();
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "SubmitConfirmImageViewModel", "HandleRemovePageCommand");
                ErrorMessage = Strings.DefaultError;
            }

            IsBusy = false;
            CanExecuteCommands = true;
        }

        private ICommand BuildRemovePageCommand()
        {
            return new Command(HandleRemovePageCommand);
        }

        private async void HandlePageLegible(object obj)
        {
            if (!CanExecuteCommands) return;
            CanExecuteCommands = false;
            SetBusy(Strings.Uploading);
            // Set before saving, so HandleReviewCompletion persists the page as both legible and
            // reviewed.
            _currentPage.Legible = true;
            try
            {
                ErrorMessage = null;
                await HandleReviewCompletion();
                await HandleNavigation();
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "SubmitConfirmImageViewModel", "HandlePageLegible");
                ErrorMessage = Strings.DefaultError;
            }

            IsBusy = false;
            CanExecuteCommands = true;
        }

        /// <summary>
        /// Answer "No" to the state fraud question: skips to pet selection without saving anything
        /// yet.
        /// </summary>
        private async void RedirectToPetSelectionCommand(object obj)
        {
            if (!CanExecuteCommands) return;
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);
            try
            {
                ErrorMessage = null;
                _currentStep = PetSelectionStep;
                await Task.Run(() =>
                {
                    BuildQuestion();
                });
            }
            catch (Exception ex)
            {
                // Logs under the HandlePageLegible name, so log entries from this handler carry
                // that label.
                Logger.LogError(ex, "SubmitConfirmImageViewModel", "HandlePageLegible");
                ErrorMessage = Strings.DefaultError;
            }

            IsBusy = false;
            CanExecuteCommands = true;
        }

        private ICommand BuildPageLegibleCommand()
        {
            return new Command(HandlePageLegible);
        }

        /// <summary>
        /// Copies the chosen pet onto the page, marks it reviewed and saves it, then moves to the
        /// next page or exits.
        /// </summary>
        private async void HandlePetSelected(object obj)
        {
            if (!CanExecuteCommands) return;
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);
            // The same error gate as proceeding: a pet whose StatusDescription set ErrorMessage
            // blocks this step.
            if (string.IsNullOrWhiteSpace(ErrorMessage) || (ErrorMessage == Strings.DefaultError))
            {
                try
                {
                    ErrorMessage = null;
                    _currentPage.PetName = SelectedPet.PetName;
                    _currentPage.PetId = SelectedPet.PetId;
                    await HandleReviewCompletion();
                    await HandleNavigation();
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex, "SubmitConfirmImageViewModel", "HandlePetSelected");
                    ErrorMessage = Strings.DefaultError;
                }
            }

            IsBusy = false;
            CanExecuteCommands = true;
        }

        /// <summary>
        /// Moves the claim form flow to the next question, for example from "is this a claim form"
        /// (0) to the legibility question (1).
        /// </summary>
        private async void HandleIncrementStep(object obj)
        {
            if (!CanExecuteCommands) return;
            CanExecuteCommands = false;
            SetBusy(Strings.Uploading);
            try
            {
                ErrorMessage = null;
                _currentStep++;
                await Task.Run(() =>
                {
                    BuildQuestion();
                });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "SubmitConfirmImageViewModel", "HandleIncrementStep");
                ErrorMessage = Strings.DefaultError;
            }

            IsBusy = false;
            CanExecuteCommands = true;
        }

        /// <summary>
        /// Sets Question, the button texts and the button commands for _currentStep; for claim
        /// forms it also fixes _firstStep when the step is 0.
        /// </summary>
        private void BuildQuestion()
        {
            ErrorMessage = null;
            if (_currentInvoiceOrClaim == InvoiceOrClaim.ClaimForm)
            {
                //All Claim Forms will have these steps 
                if (_currentStep == 0)
                {
                    //determine if it a claim form or a state fraud depending on barcode
                    if (!string.IsNullOrWhiteSpace(_currentPage.Barcode))
                    {
                        // A barcoded page skips the first questions, and making pet selection the
                        // first step means Back from it leaves the page.
                        _firstStep = _currentStep = PetSelectionStep;
                    }
                    else
                    {
                        _firstStep = 0;
                    }
                }

                // Cleared on each claim form rebuild so the center button text appears only at
                // step 3, which also blanks the side buttons.
                CenterButtonText = "";
                switch (_currentStep)
                {
                    // Claim form path: 0 yes to 1, 1 yes to 2, 2 yes to 3 where the page must be
                    // removed, 2 no to 4 for pet selection.
                    case 0:
                        //Is this page a Claim form vs something else?
                        Question = Strings.IsThisPageClaimForm;
                        RightButtonText = Strings.Yes;
                        LeftButtonText = Strings.NoRemovePage;
                        LeftButtonCommand = BuildRemovePageCommand();
                        RightButtonCommand = new Command(HandleIncrementStep);
                        break;
                    case 1:
                        Question = Strings.IsThisLegibleNoBarcode;
                        RightButtonText = Strings.YesItsClear;
                        LeftButtonText = Strings.NoRemovePage;
                        LeftButtonCommand = BuildRemovePageCommand();
                        // Checks CanExecuteCommands first, so a tap while another command runs
                        // does not mark the page legible.
                        RightButtonCommand = new Command(o =>
                        {
                            if (!CanExecuteCommands) return;
                            _currentPage.Legible = true;
                            HandleIncrementStep(o);
                        });
                        break;
                    case 2:
                        Question = Strings.IsThisStateFraudPage;
                        RightButtonCommand = new Command(HandleIncrementStep);
                        RightButtonText = Strings.Yes;
                        LeftButtonText = Strings.No;
                        LeftButtonCommand = new Command(RedirectToPetSelectionCommand);
                        break;
                    case 3:
                        Question = Strings.StateFraudPageNotNecessary;
                        LeftButtonText = "";
                        RightButtonText = "";
                        CenterButtonText = Strings.OkRemovePage;
                        CenterButtonCommand = BuildRemovePageCommand();
                        break;
                    case PetSelectionStep:
                        // Preselects the pet already stored on the page; a null or empty PetId, or
                        // one not in PetList, leaves SelectedPet unchanged.
                        if (_currentPage.PetId != null)
                        {
                            if (_currentPage.PetId != Guid.Empty)
                            {
                                var aPet = PetList.FirstOrDefault(a => a.PetId == _currentPage.PetId);
                                if (aPet != null)
                                {
                                    SelectedPet = aPet;
                                }
                            }
                        }

                        Question = Strings.PetonClaimForm;
                        RightButtonText = Strings.CONTINUE;
                        LeftButtonText = Strings.RemovePage;
                        RightButtonCommand = new Command(HandlePetSelected);
                        LeftButtonCommand = BuildRemovePageCommand();
                        ShowPetList = true;
                        break;
                }
            }
            else
            {
                // Invoices have no barcode shortcut, so Back always leaves an invoice page from
                // step 0.
                _firstStep = 0;
                switch (_currentStep)
                {
                    //All Invoices will have these steps
                    case 0:
                        Question = Strings.IsThisLegible;
                        RightButtonText = Strings.YesItsClear;
                        LeftButtonText = Strings.NoRemovePage;
                        LeftButtonCommand = BuildRemovePageCommand();
                        // A legible invoice page is saved and navigated away from directly in
                        // HandlePageLegible, without going through HandleIncrementStep.
                        RightButtonCommand = BuildPageLegibleCommand();
                        break;
                    case 1:
                        Question = Strings.IsThisSameInvoice;
                        RightButtonText = Strings.Yes;
                        LeftButtonText = Strings.NoRemovePage;
                        LeftButtonCommand = BuildRemovePageCommand();
                        RightButtonCommand = BuildProceedCommand();
                        break;
                }
            }
        }

        private string _centerButtonText;

        public string CenterButtonText
        {
            set => Set(ref _centerButtonText, value);
            get => _centerButtonText;
        }


        /// <summary>
        /// Handle Navigation Logic for Proceeding
        /// </summary>
        private async Task HandleNavigation()
        {
            // On the last page, or when only changing the pet, returns to the upload page;
            // otherwise loads the next page, for example page 2 of 3 goes to page 3.
            if ((_currentPageNumber == _currentDocument.Pages.Count) || (_changingPet))
            {
                await NavService.UnstackToType(typeof(SubmitUploadPage));
            }
            else
            {
                await Task.Run(async () =>
                {
                    // The field is incremented before the call, so InitializeViewModel and later
                    // Back presses see the new page number.
                    await InitializeViewModel(_currentDocument, _currentInvoiceOrClaim, ++_currentPageNumber);
                });
            }
        }

        private async Task HandleReviewCompletion()
        {
            // Sets the flag on the in-memory page before passing the page to
            // SubmitAClaimManager.UpdatePage.
            _currentPage.Reviewed = true;
            await Task.Run(() => { SubmitAClaimManager.UpdatePage(_currentPage); });
        }

        /// <summary>
        /// Opens one claim form page straight at pet selection; First throws if no page has the
        /// given id.
        /// </summary>
        public async Task InitializeChangePet(Document document, Guid pageId)
        {
            var page = document.Pages.First(a => a.Id == pageId);
            // IndexOf is zero-based, so one is added to match the one-based page number
            // InitializeViewModel expects.
            var pageNumber = document.Pages.IndexOf(page);
            await InitializeViewModel(document, InvoiceOrClaim.ClaimForm, pageNumber + 1);
            // Set after InitializeViewModel, because that method resets the step to 0 and builds
            // the first question.
            _currentStep = PetSelectionStep;
            _changingPet = true;
            BuildQuestion();
            // Assigned last so it overrides the page title InitializeViewModel set.
            PageTitle = Strings.ChangePet;
        }
    }
}
