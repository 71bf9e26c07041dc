/*
 * An image holder that stays square: whenever its size changes, the height request is set to the
 * current width, and the Image property passes its source to the inner image view.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Runtime.CompilerServices;

namespace lormevex.TalnoRen.Mobile.CustomControls.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SquareImage : StackLayout, INotifyPropertyChanged
    {
        public SquareImage()
        {
            #region This StackLayout

            // This is set before InitializeComponent, so any HorizontalOptions value assigned in
            // the XAML replaces it.
            this.HorizontalOptions = LayoutOptions.Fill;

            #endregion


            InitializeComponent();
        }

        public event PropertyChangedEventHandler SquareImageChanged;

        protected virtual void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the delegate to a local first means an unsubscribe between the null check
            // and the call cannot leave the call with null.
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
        /// <summary>
        /// A width of 120 gives a height request of 120.
        /// </summary>
        private void SquareImage_SizeChanged(object s, EventArgs e) => HeightRequest = Width;
    }
}
