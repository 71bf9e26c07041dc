/*
 * View-model for one stored document that turns image bytes into a bindable ImageSource and a date
 * into display text. Every setter stores its value and raises PropertyChanged even when the value
 * is unchanged, except FileDataByteArray, which notifies only for image names. DocumentName must
 * be set before non-null bytes arrive, because the bytes setter checks the name's extension.
 */
using System;
using GalaSoft.MvvmLight;
using System.IO;
using BraraRa.Models;
using lormevex.TalnoRen.Domain.Helpers;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Domain.Models
{
    public class DocumentItem : ViewModelBase
    {
        private string documentName;

        public string DocumentName
        {
            get { return documentName; }
            set
            {
                documentName = value;
                RaisePropertyChanged(nameof(DocumentName));
            }
        }

        private string documentPath;

        public string DocumentPath
        {
            get { return documentPath; }
            set
            {
                documentPath = value;
                RaisePropertyChanged(nameof(DocumentPath));
            }
        }

        private byte[] fileDataByteArray;

        public byte[] FileDataByteArray
        {
            get { return fileDataByteArray; }
            set
            {
                fileDataByteArray = value;
                // Null bytes are stored without touching ImageSourceData, so an earlier image
                // stays in it.
                if (value != null)
                {
                    // Matches .jpg, .png and .jpeg case-insensitively; a null DocumentName throws
                    // NullReferenceException here, and other extensions such as .pdf store the
                    // bytes with no notification.
                    if (DocumentName.EndsWith(".jpg", StringComparison.CurrentCultureIgnoreCase) || DocumentName.EndsWith(".png", StringComparison.CurrentCultureIgnoreCase) || DocumentName.EndsWith(".jpeg", StringComparison.CurrentCultureIgnoreCase))
                    {
                        // The stream factory reads the field each time it runs, so it yields
                        // whatever array is stored then, not necessarily this value.
                        ImageSourceData = ImageSource.FromStream(() => { return new MemoryStream(fileDataByteArray); });
                        RaisePropertyChanged(nameof(FileDataByteArray));
                    }
                }
            }
        }

        private ImageSource imageSourceData;

        public ImageSource ImageSourceData
        {
            get { return imageSourceData; }
            set
            {
                imageSourceData = value;
                RaisePropertyChanged(nameof(ImageSourceData));
            }
        }

        private bool isImage;

        /// <summary>
        /// Set independently; the bytes setter above does not update it.
        /// </summary>
        public bool IsImage
        {
            get { return isImage; }
            set
            {
                isImage = value;
                RaisePropertyChanged(nameof(IsImage));
            }
        }

        private DateTime uploadedDate;

        public DateTime UploadedDate
        {
            get { return uploadedDate; }
            set
            {
                uploadedDate = value;
                RaisePropertyChanged(nameof(UploadedDate));
                // Refreshes the display string after notifying for the date, so both properties
                // raise PropertyChanged in turn.
                UploadedDateString = value.ConvertToZalrivioDateTime().ToString(Strings.DisplayDateFormat);
            }
        }

        private string uploadedDateString;

        public string UploadedDateString
        {
            get { return uploadedDateString; }
            set
            {
                uploadedDateString = value;
                RaisePropertyChanged(nameof(UploadedDateString));
            }
        }
    }
}
