/*
 * Shared base for invoice and claim-form pages: each subclass fixes InvoiceOrClaim, and the base
 * turns page bytes into a bindable ImageSource. Assigning new bytes rebuilds the image and clears
 * HasTitle, while the session and edit-text properties are plain values with no change
 * notification.
 */
using lormevex.TalnoRen.Domain.Resources;
using GalaSoft.MvvmLight;
using System;
using System.IO;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Domain.Models
{
    public abstract class InvoiceClaimBaseModel : ViewModelBase
    {
        private byte[] fileDataByteArray;
        private ImageSource _imageSource;
        private bool _isLegible;

        /// <summary>
        /// Starts at one page; nothing here keeps it in step with the bytes.
        /// </summary>
        public int NumberOfPages { get; set; } = 1;

        public abstract InvoiceOrClaim InvoiceOrClaim { get;  }
        
        public byte[] FileDataByteArray
        {
            get { return fileDataByteArray; }
            set
            {
                // Set returns true only for a different value; arrays compare by reference, so
                // reassigning the same array does nothing while a new array with equal bytes
                // rebuilds the image.
                if (Set(()=> FileDataByteArray, ref fileDataByteArray, value))
                {
                    // The factory reads the field when the stream is opened, not the value passed
                    // here.
                    ImageSource = ImageSource.FromStream(() => { return new MemoryStream(fileDataByteArray); });
                    HasTitle = false;
                }
            }
        }

        public ImageSource ImageSource
        {
            get { return _imageSource; }
            set
            {
                _imageSource = value;
                RaisePropertyChanged(nameof(ImageSource));
            }
        }

        public bool IsLegible
        {
            get { return _isLegible; }
            set { Set(()=> IsLegible, ref _isLegible, value); }
        }

        public Guid SessionPageId { get; set; }

        public int SessionPageNumber { get; set; }

        public string EditTextLine1 { get; set; }

        public string EditTextLine2 { get; set; }

        public string EditTextLine3 { get; set; }
        
        private bool _hasTitle;

        public bool HasTitle
        {
            get { return _hasTitle; }
            set
            {
                _hasTitle = value;
                RaisePropertyChanged(nameof(HasTitle));
            }
        }

        protected InvoiceClaimBaseModel()
        {
        }
    }
}
