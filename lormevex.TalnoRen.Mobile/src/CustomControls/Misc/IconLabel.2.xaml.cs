/*
 * Icon view that maps its settable properties onto the inner label lblIcon: IconId becomes the
 * label's text, IconColor its text color and IconSize its font size. Property changes are reported
 * twice, first through the normal Xamarin.Forms PropertyChanged and then through the public
 * IconLabelPropertyChanged event. IconId is a plain setter rather than a bindable property, so it
 * cannot be the target of a binding.
 */
using FFImageLoading.Forms;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.Misc
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IconLabel : ContentView
    {
        public IconLabel()
        {
            InitializeComponent();
        }

        // Publicly raise the PropertyChanged event.
        public event PropertyChangedEventHandler IconLabelPropertyChanged;

        /// <summary>
        /// Copies the delegate into a local before the null check, so an unsubscribe between the
        /// check and the call cannot leave a null handler to invoke.
        /// </summary>
        protected virtual void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler handler = IconLabelPropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Every property change the base class reports, including bindable ones such as IconColor,
        /// is also raised through IconLabelPropertyChanged.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            RaisePropertyChanged(propertyName);
        }

        /// <summary>
        /// A null value is skipped, which leaves the previous icon text in place and raises no
        /// change notification.
        /// </summary>
        public string IconId
        {
            set
            {
                var iconEngine = value as System.String;
                if (iconEngine != null)
                {
                    lblIcon.Text = iconEngine;
                    OnPropertyChanged(nameof(IconId));
                }
            }
        }


        public static readonly BindableProperty IconColorProperty =
           BindableProperty.Create(
               propertyName: "IconColor",
               returnType: typeof(Xamarin.Forms.Color),
               declaringType: typeof(IconLabel),
               defaultValue: Xamarin.Forms.Color.White,
               propertyChanged: OnIconColorChanged);

        static void OnIconColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var value = newValue as Xamarin.Forms.Color?;
            if (value != null)
                ((IconLabel)bindable).lblIcon.TextColor = (Xamarin.Forms.Color)value;
        }
        public Xamarin.Forms.Color IconColor
        {
            set { SetValue(IconColorProperty, value); }
        }

        /// <summary>
        /// The default font size is parsed from Constants.FS_Base once, when the static field is
        /// initialized.
        /// </summary>
        public static readonly BindableProperty IconSizeProperty =
            BindableProperty.Create(
                propertyName: "IconSize",
                returnType: typeof(double),
                declaringType: typeof(IconLabel),
                defaultValue: double.Parse(TalnoRen.Mobile.Util.Constants.FS_Base),
                propertyChanged: OnIconSizeChanged);

        static void OnIconSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var value = newValue as double?;
            if (value != null)
                ((IconLabel)bindable).lblIcon.FontSize = (double)value;
        }

        /// <summary>
        /// FontSizeConverter lets XAML give named sizes as well as plain numbers.
        /// </summary>
        [Xamarin.Forms.TypeConverter(typeof(FontSizeConverter))]
        public double IconSize
        {
            set { SetValue(IconSizeProperty, value); }
        }

        /// <summary>
        /// 0: Transparent - 1: Opaque
        /// </summary>
        public double Opacity
        {
            set { SetValue(OpacityProperty, value); }
        }

        static void OnOpacityChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var value = newValue as double?;
            if (value != null)
                ((IconLabel)bindable).lblIcon.Opacity = (double)value;
        }
    }
}
