/*
 * Holds the DocumentItem list for one upload and sends it all at once through
 * DocumentsManager.UploadFiles. The add and replace handlers share one shape: disable commands and
 * show busy, get bytes and a name from the file picker, the iOS photo library or the camera, write
 * them into a new or existing DocumentItem, then clear busy and enable commands again. The list
 * starts empty, and DocumentsViewModel builds this view model through Mapper.Map from a one-item
 * collection. The per-row commands take the row's DocumentItem as their parameter, and removing
 * the last row leaves the page.
 */
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Managers;
using Plugin.FilePicker;
using CommonServiceLocator;
using Plugin.Media;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using lormevex.TalnoRen.Mobile.Utilities;
using Acr.UserDialogs;

namespace lormevex.TalnoRen.Mobile.ViewModels.Documents
{
    /// <summary>
    /// Holds the documents gathered for one upload; items can be added, replaced or removed before
    /// they are sent together.
    /// </summary>
    public class UploadPolicyDocumentViewModel : BaseViewModel
    {
        /// <summary>
        /// Resolved once in the constructor and used only by the submit handler.
        /// </summary>
        private DocumentsManager documentsManager;
        private Service.Interfaces.ILogger _logger;
        private string _errorMessage;
        /// <summary>
        /// The submit handler passes this field straight to UploadFiles, so whatever collection
        /// DocumentItems holds at that moment is what gets sent.
        /// </summary>
        private ObservableCollection<DocumentItem> documentItems;
        private ICommand _submitCommand;
        private ICommand _selectFileCmd;
        private ICommand _takePhotoCmd;

        public string ErrorMessage
        {
            get => _errorMessage;

            set => Set(nameof(ErrorMessage), ref _errorMessage, value);
        }

        /// <summary>
        /// Resolves the manager from the global ServiceLocator, so the locator must be set up
        /// before this view model is created; starting with an empty collection keeps Add and
        /// IndexOf in the handlers from meeting null.
        /// </summary>
        public UploadPolicyDocumentViewModel()
        {
            documentsManager = ServiceLocator.Current.GetInstance<DocumentsManager>();
            DocumentItems = new ObservableCollection<DocumentItem>();
        }

        public ObservableCollection<DocumentItem> DocumentItems
        {
            get => documentItems;
            set
            {
                // Assigning the same instance raises nothing; row adds and removes are reported by
                // the ObservableCollection's own events, not by this setter.
                if (documentItems != value)
                {
                    documentItems = value;
                    RaisePropertyChanged(nameof(DocumentItems));
                }
            }
        }

        /// <summary>
        /// A new Command is made on each property read, unlike the cached commands; the parameter
        /// is the row's DocumentItem.
        /// </summary>
        public ICommand RetakePhotoCommand => new Command<DocumentItem>(async obj => await RetakePhotoClick(obj));

        /// <summary>
        /// Swaps a row's contents for a new photo while keeping its position in the list; a null
        /// photo, from a missing camera or a cancelled capture, leaves the row unchanged.
        /// </summary>
        async Task RetakePhotoClick(DocumentItem documentItem)
        {
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);

            try
            {
                var file = await TakeAPhoto();
                if (file != null)
                {
                    // IndexOf returns -1 when the item is not in the list, and the indexer then
                    // throws, which the catch reports as an error.
                    var index = DocumentItems.IndexOf(documentItem);
                   
                    // This holds a part count, not a name; the last '/'-separated part is used,
                    // e.g. "/var/TalnoRen/IMG_2.jpg" gives 4 parts, and index 3 is "IMG_2.jpg".
                    var fileName = file.Path.Split('/').Length;
                    DocumentItems[index].DocumentName = file.Path.Split('/')[fileName - 1];
                    DocumentItems[index].DocumentPath = file.Path;
                    // file.Path is read on the lines above because this conversion disposes the
                    // MediaFile.
                    DocumentItems[index].FileDataByteArray = ConverttoByteArray(file);
                    DocumentItems[index].IsImage = true;
                    DocumentItems[index].UploadedDate = DateTime.Now;
                    
                }
            }
            catch (Exception ex)
            {
                // The log names HandleTakePhotoCmd and the message says a file could not be
                // picked, although this is the retake path.
                Logger.LogError(ex, nameof(UploadPolicyDocumentViewModel), nameof(HandleTakePhotoCmd));
                ErrorMessage = Strings.UnableToPickeFile;
            }

            IsBusy = false;
            CanExecuteCommands = true;
        }

        /// <summary>
        /// Copies the photo stream fully into memory, disposes the MediaFile and returns the
        /// buffered bytes, so every photo is held whole in memory until upload.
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
            // Clears any earlier message before the camera opens, so a previous error is gone even
            // when the camera then turns out to be unavailable.
            ErrorMessage = null;
            await Plugin.Media.CrossMedia.Current.Initialize();

            if (!Plugin.Media.CrossMedia.Current.IsCameraAvailable ||
                !Plugin.Media.CrossMedia.Current.IsTakePhotoSupported)
            {
                ErrorMessage = Strings.Nocameraavailable;
                return null;
            }

            // SaveToAlbum also keeps a copy in the device album under this folder name, apart from
            // the bytes held here.
            return await Plugin.Media.CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
            {
                Directory = "TalnoRen",
                SaveToAlbum = true,
                DefaultCamera = Plugin.Media.Abstractions.CameraDevice.Rear
            });
        }

        /// <summary>
        /// Like the other row commands, this builds a new Command on each read and has no
        /// CanExecute, so it stays enabled while a handler is busy.
        /// </summary>
        public ICommand ReSelectFileCommand => new Command<DocumentItem>(async obj => await ReSelectFileClick(obj));

        /// <summary>
        /// Replaces a row's contents with a picked file or, on iOS, a library image; a cancelled
        /// pick or sheet leaves the row as it was.
        /// </summary>
        async Task ReSelectFileClick(DocumentItem documentItem)
        {
            ErrorMessage = null;
            CanExecuteCommands = false;
            SetBusy(Strings.Loading);

            try
            {
                byte[] fileBytes = null;
                string fileName = null;
                Tuple<bool, Plugin.FilePicker.Abstractions.FileData> result = null;

                // On iOS the user chooses between the file picker and the photo library; every
                // other platform opens the file picker directly.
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
                            // The library gives only bytes, so the name comes from the clock; "hh"
                            // is the 12-hour hour, so 14:05:09 gives "020509.jpeg".
                            fileName = DateTime.Now.ToString("hhmmss") + ".jpeg";
                        }
                    }
                }
                else
                {
                    result = await PickFile();
                }

                // Item1 is false whenever Item2 is null, so Item2 is read only after that check.
                if (result != null && result.Item1)
                {
                    fileBytes = result.Item2.DataArray;
                    fileName = result.Item2.FileName;
                }

                if (!string.IsNullOrWhiteSpace(fileName) && fileBytes != null)
                {
                    // The item is edited in place; DocumentItem must raise its own change notices
                    // for the row to update, since the collection reports no change.
                    var index = DocumentItems.IndexOf(documentItem);
                    DocumentItems[index].DocumentName = fileName;
                    DocumentItems[index].FileDataByteArray = fileBytes;
                    // DocumentPath is not changed here, so a row that held a photo keeps its
                    // earlier path while IsImage becomes false.
                    DocumentItems[index].IsImage = false;
                    DocumentItems[index].UploadedDate = DateTime.Now;
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, nameof(UploadPolicyDocumentViewModel), nameof(ReSelectFileClick));
                ErrorMessage = Strings.UnableToPickeFile;
            }

            IsBusy = false;
            CanExecuteCommands = true;
        }

        /// <summary>
        /// Returns (true, data) only when storage permission is granted and the picked file has a
        /// non-empty name; a denied permission also sets ErrorMessage, while a cancel leaves it
        /// cleared.
        /// </summary>
        private async Task<Tuple<bool, Plugin.FilePicker.Abstractions.FileData>> PickFile()
        {
            var status = await ZalrivioUtility.Instance.CheckStoragePermissionStatusAsync();

            if (!status)
            {
                ErrorMessage = Strings.StoragePermissionError;
                return new Tuple<bool, Plugin.FilePicker.Abstractions.FileData>(false, null);
            }

            ErrorMessage = null;
            Plugin.FilePicker.Abstractions.FileData fileData = await CrossFilePicker.Current.PickFile();

            if (fileData == null)
            {
                return new Tuple<bool, Plugin.FilePicker.Abstractions.FileData>(false, null);
            }

            // An empty FileName counts as no pick; a null FileName makes path.Length throw, which
            // the calling handler's catch turns into UnableToPickeFile.
            string path = "";
            if (fileData != null)
                path = fileData.FileName;
            if (path.Length == 0)
            {
                return new Tuple<bool, Plugin.FilePicker.Abstractions.FileData>(false, null);
            }

            return new Tuple<bool, Plugin.FilePicker.Abstractions.FileData>(true, fileData);
        }

        public ICommand RemoveDocumentCommand => new Command<DocumentItem>(obj => RemoveDocumentClick(obj));

        /// <summary>
        /// Removing the last item leaves the page, so an empty upload can never be submitted.
        /// </summary>
        async void RemoveDocumentClick(DocumentItem documentItem)
        {
            // Remove returns false and changes nothing for an item not in the list, but the count
            // check below still runs.
            DocumentItems.Remove(documentItem);

            if (DocumentItems.Count == 0)
            {
                await NavService.GoBack();
            }
        }

        /// <summary>
        /// CanExecute reads CanExecuteCommands only when the command asks for it; unless
        /// ChangeCanExecute is raised elsewhere the button state may lag.
        /// </summary>
        public ICommand SubmitCommand => _submitCommand ?? (_submitCommand = new Command(HandleButtonSubmitCommand, ButtonSubmitCommandCanExecute));

        /// <summary>
        /// Async void, so any exception after the try block is not observed by the caller; inside
        /// it, every failure ends as Strings.DefaultError.
        /// </summary>
        async void HandleButtonSubmitCommand(object obj)
        {
            CanExecuteCommands = false;
            try
            {
                SetBusy(Strings.Sending);
                // Set to empty rather than null, unlike the other handlers here.
                ErrorMessage = "";

                // The manager call is synchronous, so it runs on a worker thread to keep the busy
                // indicator responsive while sending.
                var status = await Task.Run(() =>
                {
                    // Sends every item in one call, and a false result leaves all items in place
                    // so the user can try again.
                    return documentsManager.UploadFiles(documentItems);
                });

                if (status)
                {
                    await UserDialogs.AlertAsync("We try to review documents within two business days.", "Documents sent successfully", "OK");
                    // Only a successful upload returns to the previous page, after the user
                    // dismisses the alert.
                    await NavService.GoBack();

                }
                else
                {
                    ErrorMessage = Strings.DefaultError;
                }

            }
            catch (Exception ex)
            {
                Logger.LogError(ex, nameof(UploadPolicyDocumentViewModel), nameof(HandleButtonSubmitCommand));
                ErrorMessage = Strings.DefaultError;
            }

            // These run after GoBack too, so state is restored even though the page has already
            // closed.
            IsBusy = false;
            CanExecuteCommands = true;
        }

        private bool ButtonSubmitCommandCanExecute(object arg)
        {
            return CanExecuteCommands;
        }

        /// <summary>
        /// Built without a CanExecute delegate, so unlike SubmitCommand and TakePhotoCmd its
        /// enabled state does not follow CanExecuteCommands.
        /// </summary>
        public ICommand SelectFileCmd => _selectFileCmd ?? (_selectFileCmd = new Command(async () => await HandleSelectFileCmd(null)));

        /// <summary>
        /// Appends a new row from a picked file or iOS library image instead of replacing one, with
        /// the same picker flow as ReSelectFileClick.
        /// </summary>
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
                            fileName = DateTime.Now.ToString("hhmmss") + ".jpeg";
                        }
                    }
                }
                else
                {
                    result = await PickFile();
                }

                if (result != null && result.Item1)
                {
                    fileBytes = result.Item2.DataArray;
                    fileName = result.Item2.FileName;
                }

                if (!string.IsNullOrWhiteSpace(fileName) && fileBytes != null)
                {
                    var docItem = new DocumentItem
                    {
                        DocumentName = fileName,
                        FileDataByteArray = fileBytes,
                        IsImage = false,
                        UploadedDate = DateTime.Now
                    };

                    // Add raises the collection's change event, so the bound list shows the new
                    // row without DocumentItems being reassigned.
                    DocumentItems.Add(docItem);
                }
            }
            catch (Exception ex)
            {
                // The log names ReSelectFileClick although the failure comes from adding a file.
                Logger.LogError(ex, nameof(UploadPolicyDocumentViewModel), nameof(ReSelectFileClick));
                ErrorMessage = Strings.UnableToPickeFile;
            }

            IsBusy = false;
            CanExecuteCommands = true;
        }

        /// <summary>
        /// Shares the CanExecuteCommands gate with SubmitCommand, so it only re-evaluates when the
        /// command raises its change notice.
        /// </summary>
        public ICommand TakePhotoCmd => _takePhotoCmd ?? (_takePhotoCmd = new Command(HandleTakePhotoCmd, CommandsCanExecute));

        bool CommandsCanExecute(object obj)
        {
            return CanExecuteCommands;
        }

        /// <summary>
        /// Appends a camera photo as a new image row; no photo means no row and only TakeAPhoto's
        /// message, if any.
        /// </summary>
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
                    // Same part-count split as the retake path; the last part becomes DocumentName
                    // and the full path is kept in DocumentPath.
                    var fileName = file.Path.Split('/').Length;
                    docItem.DocumentName = file.Path.Split('/')[fileName - 1];
                    docItem.DocumentPath = file.Path;
                    docItem.FileDataByteArray = ConverttoByteArray(file);
                    docItem.IsImage = true;
                    docItem.UploadedDate = DateTime.Now;
                    DocumentItems.Add(docItem);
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

    }

}
