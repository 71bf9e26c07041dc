/*
 * Shows an image in a frame kept square at the layout's shorter side, like SquareImage, and its
 * border color shows whether an image is set. OnPropertyChanged copies each change of the bindable
 * Image property into the inner image and then picks the border color from the result. The
 * SizeChanged handler set up in the constructor resizes the frame after each layout pass.
 */
using FFImageLoading;
using FFImageLoading.Forms;
using FFImageLoading.Work;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class SquareImageWithPreview : StackLayout, System.ComponentModel.INotifyPropertyChanged
    {


        public event System.ComponentModel.PropertyChangedEventHandler SquareImageChanged;

        /// <summary>
        /// Notifies SquareImageChanged subscribers, using the calling member's name by default. The
        /// local copy of the handler keeps it from going null between the check and the call.
        /// </summary>
        protected virtual void RaisePropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            var handler = SquareImageChanged;
            if (handler != null)
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == ImageProperty.PropertyName)
            {
                this.image.Source = this.Image;

                // Tests the inner control's Source after the assignment. Setting Image to null
                // returns the border to dark gray, and any source that is set gets the fixed hex
                // color.
                if (this.image.Source == null)
                {
                    this.frame.BorderColor = Color.DarkGray;
                }
                else
                {
                    this.frame.BorderColor = Color.FromHex("#812a8f");
                }
            }

        }

        public SquareImageWithPreview()
        {
            InitializeComponent();
            this.SizeChanged += (s, e) =>
            {
                // A 200x300 layout takes the else branch and sizes the frame 200x200; equal sides
                // also land there.
                if (this.Width > this.Height)
                {
                    frame.WidthRequest = this.Height;
                    frame.HeightRequest = this.Height;

                }
                else
                {
                    frame.WidthRequest = this.Width;
                    frame.HeightRequest = this.Width;
                }
            };
        }

        public ImageSource Image
        {
            get { return (ImageSource)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        public static readonly BindableProperty ImageProperty =
            BindableProperty.Create(nameof(Image),
                typeof(ImageSource),
                typeof(SquareImage),
                null,
                BindingMode.OneWay);
    }
}
