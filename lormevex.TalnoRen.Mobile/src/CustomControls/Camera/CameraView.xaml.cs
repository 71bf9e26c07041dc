/*
 * Camera control whose bindable properties let a view model drive a camera. Flipping
 * ShouldTakePhoto from false to true raises CommandCamera with a TakePicture command for whatever
 * subscribes. Each time the view is sized, its size is copied into CanvasWidth and CanvasHeight.
 * ImageBytes, PhotoTakenCmd, IsCaptured and InitializeCameraAgain hold state that bindings and
 * subscribers share. The view sends commands through the event and does not capture images itself.
 */
using lormevex.TalnoRen.Mobile.CustomControls.Camera.Events;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.Camera
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CameraView : ContentView
	{
        /// <summary>
        /// InitializeComponent builds the children defined in XAML, which XamlCompilation compiles
        /// at build time.
        /// </summary>
        public CameraView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Two-way bool trigger, default false; OnShouldTakePhotoChanged reacts when it changes.
        /// </summary>
        public static readonly BindableProperty ShouldTakePhotoProperty =
           BindableProperty.Create(
               nameof(ShouldTakePhoto),
               typeof(bool),
               typeof(CameraView),
               false,
               BindingMode.TwoWay,
               null,
               OnShouldTakePhotoChanged);

        static void OnShouldTakePhotoChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = bindable as CameraView;
            if (view == null)
                return;

            // Null old or new values count as false, so the casts cannot fail on an unset
            // property.
            bool oldBoolValue = oldValue != null ? (bool)oldValue : false;
            bool newBoolValue = newValue != null ? (bool)newValue : false;

            // Only a change from false to true requests a photo. To take another one, the bound
            // value must go back to false first, since true to true fires nothing.
            if(newBoolValue == true && newBoolValue != oldBoolValue)
            {
                view.OnCommandCamera(new CameraCommandEventArgs
                {
                    CamCommand = CameraCommandEventArgs.CameraCommand.TakePicture
                });
            }
            else if(newBoolValue == false && newBoolValue != oldBoolValue)
            {
                var command = view.PhotoTakenCmd;
            }
        }

        public bool ShouldTakePhoto
        {
            get { return (bool)GetValue(ShouldTakePhotoProperty); }
            set { SetValue(ShouldTakePhotoProperty, value); }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Mirrors the allocated size into bindable properties after the base layout pass, so
            // bindings can follow the canvas size; e.g. a 360 by 480 allocation sets CanvasWidth
            // to 360 and CanvasHeight to 480.
            this.CanvasHeight = height;
            this.CanvasWidth = width;
        }
        public static readonly BindableProperty CanvasHeightProperty =
          BindableProperty.Create(
              nameof(CanvasHeight),
              typeof(double),
              typeof(CameraView),
              0.0, BindingMode.OneWay);

        public double CanvasHeight
        {
            get { return (double)GetValue(CanvasHeightProperty); }
            set { SetValue(CanvasHeightProperty, value); }
        }

        public static readonly BindableProperty CanvasWidthProperty =
          BindableProperty.Create(
              nameof(CanvasWidth),
              typeof(double),
              typeof(CameraView),
              0.0, BindingMode.OneWay);

        public double CanvasWidth
        {
            get { return (double)GetValue(CanvasWidthProperty); }
            set { SetValue(CanvasWidthProperty, value); }
        }

        /// <summary>
        /// Holds image data as a byte array; it defaults to null and binds one way from source to
        /// view.
        /// </summary>
        public static readonly BindableProperty ImageBytesProperty =
            BindableProperty.Create(
                nameof(ImageBytes), 
                typeof(byte[]),
                typeof(CameraView), default(byte[]),
                BindingMode.OneWay, null, new BindableProperty.BindingPropertyChangedDelegate(OnImageBytesChanged), null);

        static void OnImageBytesChanged(BindableObject bindable, object oldValue, object newValue)
        {
        }
        public byte[] ImageBytes
        {
            get { return (byte[])GetValue(ImageBytesProperty); }
            set { SetValue(ImageBytesProperty, value); }
        }


        /// <summary>
        /// Command supplied by the binding source, default null.
        /// </summary>
        public static readonly BindableProperty PhotoTakenCmdProperty =
           BindableProperty.Create(
               nameof(PhotoTakenCmd),
               typeof(ICommand),
               typeof(CameraView),
               default(ICommand),
               BindingMode.OneWay, null);


        public ICommand PhotoTakenCmd
        {
            get { return (ICommand)(GetValue(PhotoTakenCmdProperty)); }
            set { SetValue(PhotoTakenCmdProperty, value); }
        }

        public event EventHandler<CameraCommandEventArgs> CommandCamera;

        /// <summary>
        /// Raises CommandCamera with this view as sender. With no subscriber the null-conditional
        /// call does nothing, and subclasses can override it to intercept commands.
        /// </summary>
        protected virtual void OnCommandCamera(CameraCommandEventArgs e)
        {
            CommandCamera?.Invoke(this,e);
        }

        /// <summary>
        /// Two-way bool flag, default false, that this class never sets itself, so it is state
        /// shared with bindings and subscribers.
        /// </summary>
        public static readonly BindableProperty IsCapturedProperty =
           BindableProperty.Create(
               nameof(IsCaptured),
               typeof(bool),
               typeof(CameraView),
               false, BindingMode.TwoWay);

        public bool IsCaptured
        {
            get { return (bool)GetValue(IsCapturedProperty); }
            set { SetValue(IsCapturedProperty, value); }
        }
                    
        public static readonly BindableProperty InitializeCameraAgainProperty =
          BindableProperty.Create(
              nameof(InitializeCameraAgain),
              typeof(bool),
              typeof(CameraView),
              false, BindingMode.TwoWay);

        public bool InitializeCameraAgain
        {
            get { return (bool)GetValue(InitializeCameraAgainProperty); }
            set { SetValue(InitializeCameraAgainProperty, value); }
        }
    }
}
