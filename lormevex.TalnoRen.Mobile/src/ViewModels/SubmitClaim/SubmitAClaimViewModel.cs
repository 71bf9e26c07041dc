/*
 * View model for the claim start page, which drives three commands. The start command ensures a
 * session exists, builds and initializes a SubmitDetailsViewModel on a thread-pool thread, and
 * then navigates to the details page with it. The claim-form command fetches the document list and
 * takes the first document whose name contains the claim-form text. It downloads that document's
 * bytes, checks storage permission, saves the file and offers a share sheet. Each failed step sets
 * ErrorMessage rather than throwing. The third command shows an informational alert. Each command
 * shows busy state while it runs.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using CommonServiceLocator;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.Pages.SubmitClaim;
using lormevex.TalnoRen.Service.Managers;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Mobile.Utilities;
using BraraRa.Models.SubmitAClaim;
using Xamarin.Forms;
using System.IO;
using Constants = lormevex.TalnoRen.Domain.Models.Constants;

namespace lormevex.TalnoRen.Mobile.ViewModels.SubmitClaim
{
    public class SubmitAClaimViewModel : BaseViewModel
    {
        private readonly DocumentsManager _documentsManager;
        private readonly IUserDialogs _userDialogs;
        private SubmitAClaimSessionData _sessionData;
        private ICommand _startMyClaimBtnCmd;
        private ICommand _getClaimFormCmd;
        private string _errorMessage;
        private ICommand _otherDocumentQuestionsCmd;

        /// <summary>
        /// SessionData stays null until InitializeViewModel runs, either from outside or from the
        /// start command.
        /// </summary>
        public SubmitAClaimViewModel(DocumentsManager documentsManager, IUserDialogs userIDialogs)
        {
            _documentsManager = documentsManager;
            _userDialogs = userIDialogs;
        }

        /// <summary>
        /// Run by the Home card before the page opens; the start command runs it when the page was
        /// opened without it (My Pets, pet details, documents, start another).
        /// </summary>
        public async Task InitializeViewModel()
        {
            // The manager's result replaces SessionData through Set, which raises a change
            // notification for bindings.
            SessionData = await SubmitAClaimManager.LoadOrCreateSession();
        }

        public SubmitAClaimSessionData SessionData
        {
            get => _sessionData;
            set => Set(nameof(SessionData), ref _sessionData, value);
        }

        public ICommand StartMyClaimBtnCmd
        {
            get
            {
                if (_startMyClaimBtnCmd == null)
                {
                    // Created without a can-execute delegate, so the button's enabled state does
                    // not follow CanExecuteCommands.
                    _startMyClaimBtnCmd = new Command(HandleStartMyClaimBtnCmd);
                }

                return _startMyClaimBtnCmd;
            }
        }

        private bool CanStartMyClaimTnCmd(object obj)
        {
            return CanExecuteCommands;
        }

        private async void HandleStartMyClaimBtnCmd(object obj)
        {
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);
            try
            {
                // If loading the session throws here, the catch below logs it and shows the alert,
                // and navigation is skipped.
                if (SessionData == null)
                    await InitializeViewModel();
                // Resolution and initialization run on a thread-pool thread; the await returns
                // control to the calling context before navigation.
                SubmitDetailsViewModel model = await System.Threading.Tasks.Task.Run(async () =>
                {
                    SubmitDetailsViewModel submitDetailsViewModel =
                        ServiceLocator.Current.GetInstance<SubmitDetailsViewModel>();
                    await submitDetailsViewModel.InitializeViewModel(SessionData);
                    return submitDetailsViewModel;
                });

                await NavService.NavigateAsync<SubmitDetailsPage, SubmitDetailsViewModel>(model, true);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, nameof(SubmitAClaimViewModel), nameof(HandleStartMyClaimBtnCmd));
                await UserDialogs.AlertAsync(Strings.DefaultError, Strings.Error, Strings.OK);
            }

            // Restored after both success and failure, since the catch handles every exception.
            CanExecuteCommands = true;
            IsBusy = false;
        }

        public ICommand GetClaimFormCmd
        {
            get
            {
                if (_getClaimFormCmd == null)
                {
                    _getClaimFormCmd = new Command(HandleGetClaimFormCmd);
                }

                return _getClaimFormCmd;
            }
        }

        /// <summary>
        /// A failure inside the download or save is logged and reported through ErrorMessage.
        /// </summary>
        private async void HandleGetClaimFormCmd(object obj)
        {
            // This command only toggles busy state; it does not clear CanExecuteCommands.
            SetBusy(Strings.Loading);
            try
            {
                await DownloadandShareClaimForm();
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, nameof(SubmitAClaimViewModel), nameof(HandleGetClaimFormCmd));
                ErrorMessage = Strings.DefaultError;
            }
            IsBusy = false;
        }

        public string ErrorMessage
        {
            get => _errorMessage;
            set => Set(nameof(ErrorMessage), ref _errorMessage, value);
        }

        private async Task DownloadandShareClaimForm()
        {
            // Cleared first so that a message from an earlier attempt does not remain after a
            // retry.
            ErrorMessage = null;
            BraraRa.Models.Responses.DownloadDocResponse claimDocumentData = null;
            var claimFormResult = await Task.Run(() =>
            {
                return _documentsManager.GetDocumentList();
            });

            // When the list or its Documents is null, claimDocumentData stays null. The permission
            // check still runs, and the null check further down then reports ClaimFormError.
            if (claimFormResult != null && claimFormResult.Documents != null)
            {
                // Contains is an ordinal, case-sensitive match. If several names contain the text,
                // the earliest in the list wins. A null DocumentName would throw, and the caller
                // would turn that into DefaultError.
                var claimDocument =
                    claimFormResult.Documents.FirstOrDefault(o => o.DocumentName.Contains(Strings.ClaimForm));
                if (claimDocument == null)
                {
                    IsBusy = false;
                    ErrorMessage = Strings.ClaimFormError;
                    return;
                }

                claimDocumentData = await Task.Run(() =>
                {
                    return _documentsManager.GetFileBytes(claimDocument.DocumentFile, true);
                });
            }

            // The permission is checked after the download. When it is denied, the downloaded
            // bytes are not used and StoragePermissionError is shown.
            bool permissionSnapshot =
                await ZalrivioUtility.Instance.CheckStoragePermissionStatusAsync();
            if (!permissionSnapshot)
            {
                ErrorMessage = Strings.StoragePermissionError;
                return;
            }

            if (claimDocumentData == null || claimDocumentData.FileBytes == null)
            {
                ErrorMessage = Strings.ClaimFormError;
                return;
            }

            // The bytes are wrapped in a MemoryStream for saving. A null result means the save
            // produced no file.
            var file = await ZalrivioUtility.Instance.SaveFileAsync(claimDocumentData.FileName,
                new MemoryStream(claimDocumentData.FileBytes));
            if (file == null)
            {
                ErrorMessage = Strings.DefaultError;
                return;
            }

            // The toast shows only on Android and names the saved file, using
            // Constants.ShortToastSeconds for its duration.
            if (Device.RuntimePlatform == "Android")
            {
                UserDialogs.Toast(
                    $"{file.Name} saved in Documents Folder",
                    Constants.ShortToastSeconds);
            }

            // Share errors are caught here, so they never reach the caller's DefaultError
            // handling. The file is already saved at this point.
            try
            {
                await DependencyService.Get<IShare>().Show("Share", file.Name, file.Path);
            }
            catch (Exception)
            {
            }
        }

        public ICommand OtherDocumentQuestionsCmd
        {
            get
            {
                if (_otherDocumentQuestionsCmd == null)
                {
                    _otherDocumentQuestionsCmd = new Command(HandleOtherDocumentQuestionsCmd);
                }

                return _otherDocumentQuestionsCmd;
            }
        }

        /// <summary>
        /// The busy indicator stays up until the user dismisses the alert.
        /// </summary>
        private async void HandleOtherDocumentQuestionsCmd(object obj)
        {
            SetBusy(Strings.Loading);
            await _userDialogs.AlertAsync(Strings.DocumentQuestionsText);
            IsBusy = false;
        }

        public int CurrentNumber {
            get => 0;
            private set
            {
            }
        }


        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
