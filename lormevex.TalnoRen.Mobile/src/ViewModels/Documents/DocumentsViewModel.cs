/*
 * Shows a list of document entries loaded through DocumentsManager, and lets the user download and
 * share one by selecting it. It also uploads a new file, chosen from a picker, the photo library
 * or the camera, or moves on to claim submission. A chosen file is wrapped as a single
 * DocumentItem, mapped into an UploadPolicyDocumentViewModel and handed to
 * UploadPolicyDocumentPage. Handlers clear ErrorMessage, disable commands and set busy while
 * working, and report failures through ErrorMessage after logging. InitializeViewModel loads the
 * list, and the refresh command calls it again.
 */
using AutoMapper;
using BraraRa.Models.DTO;
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.Pages;
using lormevex.TalnoRen.Mobile.Pages.SubmitClaim;
using lormevex.TalnoRen.Mobile.Utilities;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Managers;
using PCLStorage;
using Plugin.FilePicker;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.Documents
{
    public class DocumentsViewModel : BaseViewModel
    {
        /// <summary>
        /// Resolved through the service locator in the constructor rather than injected.
        /// </summary>
        private DocumentsManager documentsManager;
        /// <summary>
        /// Injected logger used for list loading, selection and download/share. The command
        /// handlers log through the inherited Logger instead.
        /// </summary>
        private Service.Interfaces.ILogger _logger;
        private string _errorMessage;
        private List<DocumentManualDto> documentsList;
        private ICommand _submitAClaimCmd;
        private DocumentManualDto selectedDocument;
        private ICommand _selectFileCmd;
        private ICommand _takePhotoCmd;
        private ICommand _refreshDocumentsCommand;
        private bool _loadingDocumentsData;

        public string ErrorMessage
        {
            get => _errorMessage;

            set => Set(nameof(ErrorMessage), ref _errorMessage, value);
        }

        /// <summary>
        /// Raises the change notification on every assignment, including when the same list is
        /// assigned again.
        /// </summary>
        public List<DocumentManualDto> DocumentsList
        {
            get { return documentsList; }
            set 
            {
                documentsList = value;
                RaisePropertyChanged(nameof(DocumentsList));
            }
        }

        /// <summary>
        /// True while the list is pulled to refresh; the refresh command clears it when the list
        /// has been loaded again.
        /// </summary>
        public bool LoadingDocumentsData
        {
            get => _loadingDocumentsData;
            set => Set(nameof(LoadingDocumentsData), ref _loadingDocumentsData, value);
        }

        /// <summary>
        /// Created without a can-execute check, so a refresh can start while other commands are
        /// disabled. InitializeViewModel catches its own exceptions, so the flag is cleared even
        /// when loading fails.
        /// </summary>
        public ICommand RefreshDocumentsCommand => _refreshDocumentsCommand ?? (_refreshDocumentsCommand = new Command(async () =>
        {
            await InitializeViewModel();
            LoadingDocumentsData = false;
        }));

        public ICommand SubmitAClaimCmd => _submitAClaimCmd ?? (_submitAClaimCmd = new Command(async () => await HandleSubmitClaimCmd(null)));

        async Task HandleSubmitClaimCmd(object obj)
        {
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);
            // Clears any message left by an earlier action before trying again.
            ErrorMessage = null;
            try
            {
                await NavService.NavigateAsync<SubmitAClaimPage>(true);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, nameof(DocumentsViewModel), nameof(HandleSubmitClaimCmd));
                ErrorMessage = Strings.NavigationError;
            }

            IsBusy = false;
            CanExecuteCommands = true;
        }

        /// <summary>
        /// The getter always returns null, so the bound list keeps no visible selection. The setter
        /// compares against the stored field, so selecting the most recently opened document again
        /// does nothing.
        /// </summary>
        public DocumentManualDto SelectedDocument
        {
            get
            {
                return null;
            }
            set
            {
                if (value != null && selectedDocument != value)
                {
                    selectedDocument = value;
                    RaisePropertyChanged(nameof(SelectedDocument));
                    try 
                    {
                        // Starts the download-and-share flow without awaiting it, so the setter
                        // returns once it has begun.
                        DownloadAndShareSelectedDocument();
                    }
                    catch(Exception ex) 
                    {
                        _logger.LogError(ex, nameof(DocumentsViewModel), nameof(SelectedDocument));
                    }
                    
                }
            }
        }

        public ICommand SelectFileCmd => _selectFileCmd ?? (_selectFileCmd = new Command(async () => await HandleSelectFileCmd(null)));

        async Task HandleSelectFileCmd(object obj)
        {
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);
            ErrorMessage = null;

            try
            {
                byte[] fileBytes = null;
                string fileName = null;
                Tuple<bool, Plugin.FilePicker.Abstractions.FileData> result = null;

                // On iOS an action sheet offers the file picker or the photo library. Cancelling
                // the sheet leaves result, fileBytes and fileName null, so nothing is uploaded.
                // Other platforms go straight to the picker.
                if (Device.RuntimePlatform == Device.iOS)
                {
                    var action = await MessageBoxService.ShowActionSheet(Strings.Upload, Strings.CANCEL, null, Strings.ICloud, Strings.Photos);

                    if (action == Strings.ICloud)
                    {
                        result = await PickFile();
                    }
                    else if (action == Strings.Photos)
                    {
                        var imageBytes = await DependencyService.Get<IPicturePicker>().GetImage();
                        if (imageBytes != null)
                        {
                            fileBytes = imageBytes;
                            // The name comes from the local time on a 12-hour clock, so a photo
                            // picked at 2:05:09 PM becomes "020509.jpeg".
                            fileName = DateTime.Now.ToString("hhmmss") + ".jpeg";
                        }
                    }
                }
                else
                {
                    result = await PickFile();
                }

                // Item1 is false when storage permission was denied, the picker was cancelled or
                // the file had an empty name. In those cases Item2 is not read.
                if (result != null && result.Item1)
                {
                    fileBytes = result.Item2.DataArray;
                    fileName = result.Item2.FileName;
                }

                // Upload proceeds only with a non-blank name and some bytes. Otherwise the handler
                // just restores busy and command state.
                if (!string.IsNullOrWhiteSpace(fileName) && fileBytes != null)
                {
                    var docItem = new DocumentItem 
                    { 
                        DocumentName = fileName, FileDataByteArray = fileBytes, IsImage = false, UploadedDate = DateTime.Now 
                    };

                    ObservableCollection<DocumentItem> documentItems = new ObservableCollection<DocumentItem>();
                    documentItems.Add(docItem);
                    var model = Mapper.Map<ObservableCollection<DocumentItem>, UploadPolicyDocumentViewModel>(documentItems);

                    // Navigation is queued on the main thread and not awaited. Busy and command
                    // state are therefore restored below, possibly before the upload page appears.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await NavService.NavigateAsync<UploadPolicyDocumentPage, UploadPolicyDocumentViewModel>(model, true);
                    });
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, nameof(UploadPolicyDocumentViewModel), nameof(HandleSelectFileCmd));
                ErrorMessage = Strings.UnableToPickeFile;
            }

            IsBusy = false;
            CanExecuteCommands = true;
        }

        /// <summary>
        /// Returns (false, null) when permission is denied (also setting ErrorMessage), when the
        /// pick is cancelled, or when the picked file name is empty. Otherwise it returns (true,
        /// fileData). Callers must check Item1 before reading Item2.
        /// </summary>
        private async Task<Tuple<bool, Plugin.FilePicker.Abstractions.FileData>> PickFile()
        {
            var status = await ZalrivioUtility.Instance.CheckStoragePermissionStatusAsync();

            if (!status)
            {
                ErrorMessage = Strings.StoragePermissionError;
                return new Tuple<bool, Plugin.FilePicker.Abstractions.FileData>(false, null);
            }

            Plugin.FilePicker.Abstractions.FileData fileData = await CrossFilePicker.Current.PickFile();

            if (fileData == null)
            {
                return new Tuple<bool, Plugin.FilePicker.Abstractions.FileData>(false, null);
            }

            string path = "";
            if (fileData != null)
                path = fileData.FileName;
            if (path.Length == 0)
            {
                return new Tuple<bool, Plugin.FilePicker.Abstractions.FileData>(false, null);
            }

            return new Tuple<bool, Plugin.FilePicker.Abstractions.FileData>(true, fileData);
        }

        public ICommand TakePhotoCmd => _takePhotoCmd ?? (_takePhotoCmd = new Command(HandleTakePhotoCmd));

        async void HandleTakePhotoCmd(object obj)
        {
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);

            try
            {
                var file = await TakeAPhoto();
                if (file != null)
                {
                    var docItem = new DocumentItem();
                    // Holds the segment count, not a name. For example,
                    // "/var/m/TalnoRen/IMG_1.jpg" splits into five parts, and index 4 gives
                    // "IMG_1.jpg".
                    var fileName = file.Path.Split('/').Length;
                    docItem.DocumentName = file.Path.Split('/')[fileName - 1];
                    docItem.DocumentPath = file.Path;
                    // Path and name are taken before this call because the conversion disposes the
                    // media file.
                    docItem.FileDataByteArray = ConverttoByteArray(file);
                    docItem.IsImage = true;
                    docItem.UploadedDate = DateTime.Now;

                    ObservableCollection<DocumentItem> documentItems = new ObservableCollection<DocumentItem>();
                    documentItems.Add(docItem);
                    var model = Mapper.Map<ObservableCollection<DocumentItem>, UploadPolicyDocumentViewModel>(documentItems);
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await NavService.NavigateAsync<UploadPolicyDocumentPage, UploadPolicyDocumentViewModel>(model, true);
                    });
                    
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, nameof(UploadPolicyDocumentViewModel), nameof(HandleTakePhotoCmd));
                ErrorMessage = Strings.CameraError;
            }

            IsBusy = false;
            CanExecuteCommands = true;
        }

        /// <summary>
        /// Copies the whole photo stream into memory and disposes the media file. The caller must
        /// not use the file afterwards.
        /// </summary>
        private byte[] ConverttoByteArray(Plugin.Media.Abstractions.MediaFile file)
        {
            using MemoryStream memoryStream = new MemoryStream();
            file.GetStream().CopyTo(memoryStream);
            file.Dispose();
            return memoryStream.ToArray();
        }

        private async Task<Plugin.Media.Abstractions.MediaFile> TakeAPhoto()
        {
            // Initialize must complete before the camera availability properties are read.
            await Plugin.Media.CrossMedia.Current.Initialize();

            if (!Plugin.Media.CrossMedia.Current.IsCameraAvailable ||
                !Plugin.Media.CrossMedia.Current.IsTakePhotoSupported)
            {
                ErrorMessage = Strings.Nocameraavailable;
                return null;
            }

            // Uses the rear camera, stores the photo under a "TalnoRen" directory and also saves
            // it to the album. The handler treats a null result as nothing captured.
            return await Plugin.Media.CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
            {
                Directory = "TalnoRen",
                SaveToAlbum = true,
                DefaultCamera = Plugin.Media.Abstractions.CameraDevice.Rear
            });
        }

        public DocumentsViewModel(Service.Interfaces.ILogger logger)
        {
            _logger = logger;
            documentsManager = CommonServiceLocator.ServiceLocator.Current.GetInstance<DocumentsManager>();
        }

        /// <summary>
        /// Fetches the list on a worker thread. A null response keeps the current list. Exceptions
        /// are logged and swallowed, and busy is cleared in every case by the finally block.
        /// </summary>
        public async Task InitializeViewModel()
        {
            try
            {
                SetBusy(Strings.FetchingData);

                var documentsRespose = await Task.Run(() =>
                {
                    return documentsManager.GetDocumentList();
                });

                if(documentsRespose != null)
                {
                    DocumentsList = documentsRespose.Documents;
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, nameof(DocumentsViewModel), nameof(InitializeViewModel));
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Downloads the selected document's bytes on a worker thread, checks storage permission,
        /// and saves the file through ZalrivioUtility. It shows a toast on Android and then opens
        /// the platform share sheet through IShare. Each failed step sets ErrorMessage except
        /// sharing, which is only logged.
        /// </summary>
        async void DownloadAndShareSelectedDocument()
        {
            DownloadDocResponse downloadDoc = null;
            ErrorMessage = null;
            SetBusy(Strings.Downloading);
            CanExecuteCommands = false;

            if (selectedDocument == null)
            {
                ErrorMessage = Strings.DefaultError;
                IsBusy = false;
                return;
            }

            try
            {
                downloadDoc = await Task.Run(() =>
                {
                    return documentsManager.GetFileBytes(selectedDocument.DocumentFile, false);
                });
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, nameof(DocumentsViewModel), nameof(DownloadAndShareSelectedDocument));
            }

            // Busy ends and commands return as soon as the download finishes. The permission
            // check, saving and sharing run without the busy indicator.
            IsBusy = false;
            CanExecuteCommands = true;

            if (downloadDoc != null && downloadDoc.FileBytes != null)
            {
                //get storage permissions
                var status = await ZalrivioUtility.Instance.CheckStoragePermissionStatusAsync();

                if (!status)
                {
                    ErrorMessage = Strings.StoragePermissionError;
                    return;
                }

                // The downloaded bytes are wrapped in a stream under the server-supplied file
                // name. A null result means the save failed.
                IFile file = await ZalrivioUtility.Instance.SaveFileAsync(downloadDoc.FileName, new MemoryStream(downloadDoc.FileBytes));

                if (file == null)
                {
                    ErrorMessage = Strings.DefaultError;
                    return;
                }

                // Only Android shows the saved-location toast, for Constants.ShortToastSeconds.
                if (Device.RuntimePlatform == "Android")
                {
                    UserDialogs.Toast($"{file.Name} saved in Documents Folder", Constants.ShortToastSeconds);
                }                

                try
                {
                    // Failures of the share sheet are logged but leave ErrorMessage unset.
                    await DependencyService.Get<IShare>().Show("Share", file.Name, file.Path);
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, nameof(DocumentsViewModel), nameof(DownloadAndShareSelectedDocument));
                }
            }
            else
            {
                // Reached when the download threw, returned null or returned no bytes.
                ErrorMessage = Strings.DefaultError;
            }
        }
    }

}
