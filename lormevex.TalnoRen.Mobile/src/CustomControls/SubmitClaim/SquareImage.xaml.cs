/*
 * Shows an image inside a frame kept square at the layout's shorter side. Changes to the bindable
 * Image property reach OnPropertyChanged, which copies them into the inner image control. The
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

    public partial class SquareImage : StackLayout, System.ComponentModel.INotifyPropertyChanged
    {


        public event System.ComponentModel.PropertyChangedEventHandler SquareImageChanged;

        /// <summary>
        /// Raises SquareImageChanged rather than the base PropertyChanged event, and the name
        /// defaults to the calling member. The handler is read into a local first, so a subscriber
        /// leaving between the check and the call cannot cause a null call.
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

            // Only Image changes are passed to the inner control; the base handler gets every
            // change.
            if (propertyName == ImageProperty.PropertyName)
            {
                image.Source = this.Image;
            }

        }

        public SquareImage()
        {
            InitializeComponent();
            this.SizeChanged += (s, e) =>
            {
                // A 300x200 layout makes the frame 200x200, so it stays square and fits.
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
