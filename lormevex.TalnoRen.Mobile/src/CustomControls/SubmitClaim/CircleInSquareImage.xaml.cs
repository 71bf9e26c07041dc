/*
 * Keeps a square frame sized to the larger of the layout's width and height, and copies the
 * bindable ImageSource into the inner image whenever it changes. RaisePropertyChanged raises the
 * separate CircleInSquareImageChanged event rather than the base PropertyChanged.
 */
using FFImageLoading;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace lormevex.TalnoRen.Mobile.CustomControls.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CircleInSquareImage :  StackLayout, System.ComponentModel.INotifyPropertyChanged
    {
        public CircleInSquareImage()
        {
            InitializeComponent();
            // Runs on every size change, so the frame stays square: width 120 and height 80 give a
            // 120 by 120 frame.
            SizeChanged += (s, e) =>
            {
                if (Width < Height)
                {
                    frame.WidthRequest = Height;
                    frame.HeightRequest = Height;
                }
                else
                {
                    frame.WidthRequest = Width;
                    frame.HeightRequest = Width;
                }
            };
        }

        public event System.ComponentModel.PropertyChangedEventHandler CircleInSquareImageChanged;
        protected virtual void RaisePropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // Copying the delegate to a local means a handler removed between the null check and
            // the invoke cannot make the call fail.
            var handle = CircleInSquareImageChanged;
            if (handle != null)
            {
                handle.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // SetValue raises OnPropertyChanged with the registered property name, so each new
            // source is pushed to image here.
            if (propertyName == ImageSourceProperty.PropertyName)
            {
                image.Source = ImageSource;
            }
        }

        /// <summary>
        /// Bindings default to TwoWay.
        /// </summary>
        public static readonly BindableProperty ImageSourceProperty = BindableProperty.Create("CachedImage", typeof(ImageSource), typeof(CircleInSquareImage), null, BindingMode.TwoWay);

        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

    }
}
