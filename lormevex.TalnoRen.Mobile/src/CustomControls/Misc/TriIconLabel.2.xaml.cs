/*
 * Icon view built around a single label, resLabel: IconId sets its text and IconSize sets its font
 * size. Property changes, including those of IconSize, are reported through the usual
 * PropertyChanged first and then through the public IconLabelPropertyChanged event.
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
    public partial class TriIconLabel : ContentView
    {
        public TriIconLabel()
        {
            InitializeComponent();
        }

        // Publicly raise the PropertyChanged event.
        public event PropertyChangedEventHandler IconLabelPropertyChanged;

        protected virtual void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler handler = IconLabelPropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            RaisePropertyChanged(propertyName);
        }


        /// <summary>
        /// Plain setter, not bindable: a null value is skipped; otherwise the text is set and a
        /// change for IconId is raised on both channels.
        /// </summary>
        public string IconId
        {
            set
            {
                var iconEngine = value as System.String;
                if (iconEngine != null)
                {
                    resLabel.Text = iconEngine;
                    OnPropertyChanged(nameof(IconId));
                }
            }
        }


        /// <summary>
        /// The default size is parsed from Constants.FS_Base when the static field is initialized;
        /// FontSizeConverter on IconSize lets XAML give named sizes too.
        /// </summary>
        public static readonly BindableProperty IconSizeProperty =
            BindableProperty.Create(
                propertyName: "IconSize",
                returnType: typeof(double),
                declaringType: typeof(TriIconLabel),
                defaultValue: double.Parse(TalnoRen.Mobile.Util.Constants.FS_Base),
                propertyChanged: OnIconSizeChanged);

        static void OnIconSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var value = newValue as double?;
            if (value != null)
                ((TriIconLabel)bindable).resLabel.FontSize = (double)value;
        }

        [Xamarin.Forms.TypeConverter(typeof(FontSizeConverter))]
        public double IconSize
        {
            set { SetValue(IconSizeProperty, value); }
        }

    }
}
