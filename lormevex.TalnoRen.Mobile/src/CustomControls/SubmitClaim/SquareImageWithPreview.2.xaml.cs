/*
 * Works like SquareImage: on each size change HeightRequest is set to Width, so a control laid out
 * 150 wide asks for 150 of height, and Image passes its source to imgInternal.
 */
using lormevex.TalnoRen.Mobile.Pages.Claim;
using lormevex.TalnoRen.Mobile.Pages.Popups;
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SquareImageWithPreview : StackLayout, INotifyPropertyChanged
    {
        public SquareImageWithPreview()
        {
            #region This StackLayout

            // This is assigned before InitializeComponent, so any HorizontalOptions set in the
            // XAML takes its place.
            this.HorizontalOptions = LayoutOptions.Fill;

            #endregion

            InitializeComponent();
        }

        public event PropertyChangedEventHandler SquareImageChanged;

        /// <summary>
        /// Raises SquareImageChanged rather than the base PropertyChanged event; the local copy
        /// keeps the handler list from turning null between the check and the call.
        /// </summary>
        protected virtual void RaisePropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler changed = SquareImageChanged;
            if (changed == null)
                return;

            changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
        }

        public ImageSource Image
        {
            set
            {
                this.imgInternal.Source = value;
            }
        }
        private void SquareImageWithPreview_SizeChanged(object s, EventArgs e) => HeightRequest = Width;
    }
}
