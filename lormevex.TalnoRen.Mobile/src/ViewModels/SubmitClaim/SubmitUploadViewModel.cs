/*
 * Drives the invoice-upload step of claim submission. It loads saved invoice pages from the claim
 * session into InvoiceCaptureList, lets the user add files, gallery photos or camera captures,
 * removes pages, and moves back to the details page or forward to pet selection. Most command
 * handlers share one pattern: disable CanExecuteCommands, call SetBusy, do page and view-model
 * construction inside Task.Run, navigate, then clear IsBusy and re-enable commands. A cached
 * SubmitUploadDataValid flag decides whether RefreshViewModel reloads the session.
 * InitializeViewModel sets the flag and HandleChangePetCmd invalidates it.
 */
using Acr.UserDialogs;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Domain.Resources;
using lormevex.TalnoRen.Mobile.Pages;
using lormevex.TalnoRen.Mobile.Pages.SubmitClaim;
using lormevex.TalnoRen.Service.Repositories.Interfaces;
using Plugin.Media.Abstractions;
using BraraRa.Models.SubmitAClaim;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;
using PermissionStatus = Plugin.Permissions.Abstractions.PermissionStatus;
using Constants = lormevex.TalnoRen.Domain.Models.Constants;

namespace lormevex.TalnoRen.Mobile.ViewModels.SubmitClaim
{
    public class SubmitUploadViewModel : SubmitAClaimBaseViewModel
    {
        private readonly ICacheRepository _cache;
        private string _errorMessage;

        #region constructors
        public string ErrorMessage
        {
            get => _errorMessage;
            set => Set(nameof(ErrorMessage), ref _errorMessage, value);
        }

        /// <summary>
        /// The cache is the only injected dependency. Session access, navigation, dialogs and
        /// logging come from the base class.
        /// </summary>
        public SubmitUploadViewModel(ICacheRepository cache)
        {
            _cache = cache;
        }
        #endregion

        #region initialize
        /// <summary>
        /// Reloads state from the claim session and then marks it fresh in the cache. The cleanup
        /// runs before GetSubmission, so the loaded submission reflects the cleaned session.
        /// </summary>
        public async Task InitializeViewModel()
        {
            ErrorMessage = null;
            await SubmitAClaimManager.CleanUpSession();
            //Load Session
            var submission = await SubmitAClaimManager.GetSubmission();
            // When the submission has no invoices, InvoiceCaptureList is left as it was rather
            // than cleared, so any existing entries or the lazily created placeholder remain.
            if (submission.InvoiceList.Count > 0)
            {
                InvoiceCaptureList = new ObservableCollection<InvoiceModel>(submission.InvoiceList);
            }

            // The flag expires after Constants.MediumCacheSeconds. Until then, RefreshViewModel
            // skips reloading.
            await _cache.InsertItem(Constants.SubmitUploadDataValid, true, DateTimeOffset.Now.AddSeconds(Constants.MediumCacheSeconds));
        }

        protected override async Task RefreshViewModel()
        {
            // Reinitializes whenever the flag does not read as true, for example after
            // HandleChangePetCmd invalidates it.
            var valid = await _cache.GetItem<bool>(Constants.SubmitUploadDataValid);
            if (!valid)
                await InitializeViewModel();
        }
        #endregion

        #region HandleSelectFileCmd
        private ICommand _selectFileCmd;
        public ICommand SelectFileCmd => _selectFileCmd ??= new Command(HandleSelectFileCmd);

        /// <summary>
        /// Picks a file and uploads it as an invoice. iOS shows an action sheet so the user can
        /// choose between the document picker (ICloud) and the photo library (Photos); other
        /// platforms go straight to the document picker.
        /// </summary>
        private async void HandleSelectFileCmd(object obj)
        {
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);
            try
            {
                var type = InvoiceOrClaim.Invoice;
                byte[] fileBytes = null;
                string fileName = null;
                Tuple<bool, FileResult> result = null;
                if (Device.RuntimePlatform == Device.iOS)
                {
                    var action = await MessageBoxService.ShowActionSheet(Strings.Upload, Strings.CANCEL, null, Strings.ICloud, Strings.Photos);
                    // Cancelling the action sheet matches neither option, so result stays null and
                    // nothing is read or uploaded.
                    if (action == Strings.ICloud)
                    {
                        result = await PickFile();
                    }
                    else if (action == Strings.Photos)
                    {
                        result = await PickMedia();
                    }
                }
                else
                {
                    result = await PickFile();
                }

                // Item1 is true only when PickFile or PickMedia returned a non-null result with a
                // non-empty file name.
                if (result != null && result.Item1)
                {
                    using var stream = System.IO.File.Open(result.Item2.FullPath, FileMode.Open);
                    // The whole file is buffered in memory, sized from the stream length, before
                    // upload.
                    fileBytes = new byte[stream.Length];
                    fileName = result.Item2.FileName;
                    await Device.InvokeOnMainThreadAsync(async () => await stream.ReadAsync(fileBytes, 0, (int)stream.Length));
                }

                // Blocks a thread-pool thread for one second before the busy text switches from
                // Loading to Uploading.
                await Task.Run(() => System.Threading.Thread.Sleep(1000));
                IsBusy = false;
                SetBusy(Strings.Uploading);
                // Starts as true, so when the user picked nothing the upload is skipped and no
                // error message appears.
                var uploadSuccess = true;
                if (!string.IsNullOrWhiteSpace(fileName) && fileBytes != null)
                {
                    // The upload always uses InvoiceOrClaim.Invoice as its type. It runs through
                    // the main thread, and its result decides whether DefaultError is shown.
                    await Device.InvokeOnMainThreadAsync(async () =>
                        uploadSuccess = await SubmitAClaimService.UploadFileData(fileName, fileBytes, type, false));
                }

                if (!uploadSuccess)
                {
                    ErrorMessage = Strings.DefaultError;
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e, nameof(SubmitUploadViewModel), nameof(HandleSelectFileCmd));
                ErrorMessage = Strings.DefaultError;
            }
            IsBusy = false;
            CanExecuteCommands = true;
        }
        #endregion

        #region HandleTakePhotoCmd
        private ICommand _takePhotoCmd;
        public ICommand TakePhotoCmd => _takePhotoCmd ??= new Command(HandleTakePhotoCmd);

        /// <summary>
        /// The command parameter's type chooses the label passed to TakeAPhoto. Any parameter that
        /// is neither an InvoiceModel nor a ClaimFormModel does nothing.
        /// </summary>
        private async void HandleTakePhotoCmd(object obj)
        {
            if (obj is InvoiceModel)
                await TakeAPhoto(Strings.Invoice);
            else if (obj is ClaimFormModel)
                await TakeAPhoto(Strings.Claim);
        }

        #endregion

        #region HandleAddInvoiceCmd

        public ObservableCollection<InvoiceModel> _invoiceCaptureList;
        private ICommand _addInvoiceCmd;

        public ObservableCollection<InvoiceModel> InvoiceCaptureList
        {
            // On first access, or after Cleanup nulls the field, a new collection is created
            // holding one titled placeholder entry.
            get
            {
                if (_invoiceCaptureList == null)
                {
                    _invoiceCaptureList = new ObservableCollection<InvoiceModel>();
                    if (_invoiceCaptureList.Count == 0)
                    {
                        _invoiceCaptureList.Add(new InvoiceModel{ HasTitle = true});
                    }
                }

                return _invoiceCaptureList;
            }
            set
            {
                // ShowAnotherInvoice depends on the collection's last entry, so replacing the
                // collection also refreshes it. Changes made inside the collection need their own
                // notification, as in HandleAddInvoiceCmd.
                if (Set(nameof(InvoiceCaptureList), ref _invoiceCaptureList, value))
                {
                    RaisePropertyChanged(nameof(ShowAnotherInvoice));
                }
            }
        }

        public ICommand AddInvoiceCmd => _addInvoiceCmd ??= new Command(HandleAddInvoiceCmd);

        /// <summary>
        /// Appends an empty untitled entry for another invoice. Being virtual, it can be overridden
        /// by derived view models.
        /// </summary>
        protected virtual void HandleAddInvoiceCmd(object obj)
        {
            InvoiceCaptureList.Add(new InvoiceModel{ HasTitle = false});
            RaisePropertyChanged(nameof(ShowAnotherInvoice));
        }

        /// <summary>
        /// True when the last entry already has an image. For example, [titled entry with image]
        /// gives true; after AddInvoiceCmd appends a blank entry it gives false until that entry
        /// receives an image. An empty list first gets a titled placeholder, so Last() does not
        /// throw here.
        /// </summary>
        public bool ShowAnotherInvoice
        {
            get
            {
                if (InvoiceCaptureList.Count == 0)
                {
                    InvoiceCaptureList.Add(new InvoiceModel{ HasTitle = true});
                }

                return InvoiceCaptureList.Last().ImageSource != null;
            }
        }
        #endregion

        #region HandleMoreTooltipCmd
        private ICommand _moreTooltipCmd;
        public ICommand MoreTooltipCmd
        {
            get
            {
                // A new Command instance is built on every read of this property.
                _moreTooltipCmd = new Command(HandleMoreTooltipCmd);
                return _moreTooltipCmd;
            }
        }

        private async void HandleMoreTooltipCmd(object obj)
        {
            await UserDialogs.AlertAsync(Strings.DocumentQuestionsText, null, Strings.CLOSE);
        }
        #endregion

        #region HandleContinueBtnCmd

        private Command _continueBtnCmd;

        public Command ContinueBtnCmd
        {
            // The can-execute delegate always returns true, so this command is never disabled
            // through CanExecute.
            get => _continueBtnCmd ??= new Command(HandleContinueBtnCmd, ContinueBtnCmdCanExecute);
        }

        private bool ContinueBtnCmdCanExecute(object arg)
        {
            return true;
        }

        /// <summary>
        /// The busy text is set before validation. When Validate finds no invoice image, the error
        /// message stays and no navigation occurs, but IsBusy and CanExecuteCommands are still
        /// reset below.
        /// </summary>
        private async void HandleContinueBtnCmd(object obj)
        {
            CanExecuteCommands = false;
            SetBusy(Strings.Uploading);
            ErrorMessage = null;
            Validate();
            try
            {
                if (string.IsNullOrWhiteSpace(ErrorMessage))
                {
                    // The pet-selection page and its view model are resolved and initialized with
                    // a null argument off the UI thread, and the page is returned with its binding
                    // context already set.
                    var vm = await Task.Run(async () =>
                    {
                        var viewModel = ServiceLocator.Current.GetInstance<SubmitSelectPetsViewModel>();
                        var viewPage = ServiceLocator.Current.GetInstance<SubmitSelectPetsPage>();
                        await viewModel.InitializeViewModel(null);
                        viewPage.BindingContext = viewModel;
                        return viewPage;
                    });

                    // The navigation stack is cut back to HomePage before the new page is
                    // inserted, so going back from pet selection lands on HomePage rather than
                    // this upload page.
                    NavService.ClearStackToType(typeof(HomePage));
                    await NavService.InsertAndGoBack(vm);
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e, nameof(SubmitUploadViewModel), nameof(HandleContinueBtnCmd));
                ErrorMessage = Strings.DefaultError;
            }
            IsBusy = false;
            CanExecuteCommands = true;
        }
        #endregion

        public int CurrentNumber => 2;

        #region methods

        /// <summary>
        /// Makes sure camera permission is granted, then opens the camera page. The type argument
        /// is not read in this method.
        /// </summary>
        private async Task TakeAPhoto(string type)
        {
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);
            try
            {
                var permissionStatus =
                    await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Camera);
                if (permissionStatus != PermissionStatus.Granted)
                {
                    var status = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Camera);
                    // An empty result dictionary counts as not denied, and the flow continues to
                    // the camera page.
                    if (status.Count > 0 && status[Permission.Camera] != PermissionStatus.Granted)
                    {
                        // Busy state is reset here because the early return skips the reset at the
                        // end of the method.
                        IsBusy = false;
                        CanExecuteCommands = true;
                        ErrorMessage = Strings.CameraError;
                        return;
                    }
                }

                // The camera view model is initialized synchronously and bound to its page on a
                // thread-pool thread. Only NavigateAsync runs on the caller's context.
                var cameraPage = await Task.Run(() =>
                {
                    var viewModel = ServiceLocator.Current.GetInstance<SubmitCameraViewModel>();
                    viewModel.InitializeViewModel();
                    var viewPage = ServiceLocator.Current.GetInstance<SubmitCameraPage>();
                    viewPage.BindingContext = viewModel;
                    return viewPage;
                });

                await NavService.NavigateAsync(cameraPage, true);
            }
            catch (Exception e)
            {
                Logger.LogError(e, nameof(SubmitUploadViewModel), nameof(TakeAPhoto));
                ErrorMessage = Strings.CameraError;
            }
            IsBusy = false;
            CanExecuteCommands = true;
        }

        /// <summary>
        /// Returns (true, file) only when storage permission is granted or obtained and the user
        /// picks a file with a non-empty name. A denied permission, a cancelled picker, an empty
        /// name or any exception returns (false, null); exceptions are logged first.
        /// </summary>
        private async Task<Tuple<bool, FileResult>> PickFile()
        {
            try
            {
                var hasPermission = false;
                var writeAccessGranted = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage) == PermissionStatus.Granted;
                if (writeAccessGranted)
                {
                    hasPermission = true;
                }
                else
                {
                    var status = await CrossPermissions.Current
                        .RequestPermissionsAsync(Permission.Storage);
                    // A request that returns no entries leaves hasPermission false.
                    if (status.Count > 0 && status[Permission.Storage] == PermissionStatus.Granted)
                    {
                        hasPermission = true;
                    }
                }

                if (hasPermission)
                {
                    // Android filters by MIME type and iOS by uniform type identifiers, and both
                    // allow PNG, JPEG and PDF. On any other platform, no file type list is
                    // supplied here.
                    var result = await Xamarin.Essentials.FilePicker.PickAsync(new PickOptions
                    {
                        FileTypes = new FilePickerFileType(
                            new Dictionary<DevicePlatform, IEnumerable<string>>
                            {
                                {DevicePlatform.Android, new[] { "image/png", "image/jpeg", "application/pdf" }},
                                {DevicePlatform.iOS, new[] { "UTType.PDF", "UTType.PNG", "UTType.JPEG", "com.adobe.pdf", "public.jpeg", "public.png" }},
                            }),
                        PickerTitle = "Select a file to import"
                    });

                    if (result == null)
                        return new Tuple<bool, FileResult>(false, null);

                    var fileName = "";
                    if (result != null)
                        fileName = result.FileName;
                    if (fileName.Length == 0)
                        return new Tuple<bool, FileResult>(false, null);

                    return new Tuple<bool, FileResult>(true, result);
                }


                return new Tuple<bool, FileResult>(false, null);
            }
            catch (Exception e)
            {
                Logger.LogError(e, nameof(SubmitUploadViewModel), nameof(PickFile));
                return new Tuple<bool, FileResult>(false, null);
            }

        }

        /// <summary>
        /// Same permission handling and return contract as PickFile, but it picks from the photo
        /// library with MediaPicker.
        /// </summary>
        private async Task<Tuple<bool, FileResult>> PickMedia()
        {
            try
            {
                var hasPermission = false;
                var writeAccessGranted =
                    await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage) ==
                    PermissionStatus.Granted;

                if (writeAccessGranted)
                {
                    hasPermission = true;
                }
                else
                {
                    var status = await CrossPermissions.Current
                        .RequestPermissionsAsync(Permission.Storage);
                    if (status.Count > 0 && status[Permission.Storage] ==
                        PermissionStatus.Granted)
                    {
                        hasPermission = true;
                    }
                }

                if (hasPermission)
                {
                    var result = await MediaPicker.PickPhotoAsync();
                    if (result != null)
                        result.FileName = DateTime.Now.ToString("hhmmss") + ".jpeg";
                    if (result == null)
                        return new Tuple<bool, FileResult>(false, null);

                    var fileName = "";
                    if (result != null)
                        fileName = result.FileName;
                    if (fileName.Length == 0)
                        return new Tuple<bool, FileResult>(false, null);

                    return new Tuple<bool, FileResult>(true, result);
                }


                return new Tuple<bool, FileResult>(false, null);
            }
            catch (Exception e)
            {
                Logger.LogError(e, nameof(SubmitUploadViewModel), nameof(PickMedia));
                return new Tuple<bool, FileResult>(false, null);
            }
        }

        #endregion

        #region HandleRemoveCmd
        public ICommand _removeCmd;
        public ICommand RemoveCmd => _removeCmd ??= new Command(HandleRemoveCmd);

        /// <summary>
        /// Removes an invoice entry from the list and its page from the claim session. The busy
        /// overlay appears only for entries that already have a session page id, because only those
        /// need a session call.
        /// </summary>
        private async void HandleRemoveCmd(object obj)
        {
            CanExecuteCommands = false;
            InvoiceClaimBaseModel model = null;
            model = (InvoiceClaimBaseModel)obj;
            if (model != null)
            {
                if (model.SessionPageId != default)
                {
                    SetBusy(Strings.Loading);
                }
            }

            if (obj is InvoiceModel model1)
            {
                InvoiceCaptureList.Remove(model1);
                // All is also true for an empty list, so removing the only entry, or the last one
                // with an image, replaces the collection with a single titled placeholder. Going
                // through the setter raises the notifications.
                if (InvoiceCaptureList.All(a => a.ImageSource == null))
                {
                    List<InvoiceModel> li = new List<InvoiceModel>();
                    li.Add(new InvoiceModel(){HasTitle = true});
                    var newInvList = li;
                    InvoiceCaptureList = new ObservableCollection<InvoiceModel>(newInvList);
                }

                RaisePropertyChanged(nameof(ShowAnotherInvoice));
            }

            // Session removal runs for any model with a non-default SessionPageId, including
            // models that are not InvoiceModel and so were not removed from the list above.
            await Task.Run(async () =>
            {

                if (model != null)
                {
                    if (model.SessionPageId != default)
                    {
                        await SubmitAClaimManager.RemovePage(model.SessionPageId);
                    }
                }
            });
            
            CanExecuteCommands = true;
            IsBusy = false;
        }
        #endregion

        #region Validation

        /// <summary>
        /// Counts entries with an image. With none, ErrorMessage gets the upload prompt, and
        /// HandleContinueBtnCmd checks that message to block navigation.
        /// </summary>
        private void Validate()
        {
            var count = _invoiceCaptureList.Count(a => a.ImageSource != null);
            ErrorMessage = count < 1
                ? "Please upload an invoice."
                : null;
        }
        #endregion

        /// <summary>
        /// Nulling the field makes the next InvoiceCaptureList read rebuild a fresh list with one
        /// titled placeholder.
        /// </summary>
        public override void Cleanup()
        {
            _invoiceCaptureList = null;
            base.Cleanup();
        }

        #region HandleChangePetCmd
        public ICommand _changePetCmd;
        public ICommand ChangePetCmd => _changePetCmd ??= new Command(HandleChangePetCmd);

        /// <summary>
        /// Expects the command parameter to be a boxed Guid page id. It opens the confirm-image
        /// page in change-pet mode for that page's document.
        /// </summary>
        private async void HandleChangePetCmd(object obj)
        {
            // Unlike the other handlers, this one checks CanExecuteCommands itself and ignores
            // taps while another command is running.
            if (CanExecuteCommands)
            {
                CanExecuteCommands = false;
                SetBusy(Strings.Loading);
                try
                {
                    var vm = await Task.Run(async () =>
                    {
                        var pageId = (Guid) obj;
                        var doc = await SubmitAClaimManager.GetDocumentByPageId(pageId);

                        var viewModel = ServiceLocator.Current.GetInstance<SubmitConfirmImageViewModel>();
                        await viewModel.InitializeChangePet(doc, pageId);

                        var viewPage = ServiceLocator.Current.GetInstance<SubmitConfirmImagePage>();
                        viewPage.BindingContext = viewModel;
                        return viewPage;
                    });
                    await NavService.NavigateAsync(vm, true);

                    // The cache flag is invalidated after navigating away, so when this page is
                    // refreshed again RefreshViewModel reloads the session and picks up the
                    // changed page.
                    await Task.Run(async () =>
                    {
                        await _cache.InvalidateItem(Constants.SubmitUploadDataValid);
                    });
                }
                catch (Exception e)
                {
                    Logger.LogError(e, nameof(SubmitUploadViewModel), nameof(HandleChangePetCmd));
                    ErrorMessage = Strings.DefaultError;
                }
                IsBusy = false;
                CanExecuteCommands = true;
            }
        }
        #endregion

        #region HandleBackButtonCmd
        private ICommand _backButtonCmd;
        public ICommand BackButtonCmd
        {
            get => _backButtonCmd ??= new Command(HandleBackButtonCmd, BackButtonCmdCanExecute);
        }
        /// <summary>
        /// Follows CanExecuteCommands, so the back command reports itself disabled while a handler
        /// has commands switched off.
        /// </summary>
        protected bool BackButtonCmdCanExecute(object obj)
        {
            return CanExecuteCommands;
        }
        /// <summary>
        /// Loads the existing claim session, or creates one, and initializes the details view model
        /// with it on a thread-pool thread. Navigation then goes through the generic NavigateAsync
        /// overload, which pairs SubmitDetailsPage with that view model.
        /// </summary>
        protected async void HandleBackButtonCmd(object obj)
        {
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);

            try
            {
                var vm = await Task.Run(async () =>
                {
                    var session = await SubmitAClaimManager.LoadOrCreateSession();
                    var viewModel = ServiceLocator.Current.GetInstance<SubmitDetailsViewModel>();
                    await viewModel.InitializeViewModel(session);
                    return viewModel;
                });
                await NavService.NavigateAsync<SubmitDetailsPage, SubmitDetailsViewModel>(vm, true);
            }
            catch (Exception e)
            {
                Logger.LogError(e, nameof(SubmitUploadViewModel), nameof(HandleBackButtonCmd));
                ErrorMessage = Strings.DefaultError;
            }
            IsBusy = false;
            CanExecuteCommands = true;
        }

        #endregion

    }
}
