/*
 * Draws one icon from three glyph labels, icon1 to icon3, which come from the control's XAML and
 * exist once the constructor has run InitializeComponent. Setting IconId or IconSize through the
 * bindable properties leads to OnPropertyChanged. For IconId it picks the three glyph strings from
 * IcoMoon constants, and for some icons their colours. For IconSize it copies the size to all
 * three labels.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using lormevex.TalnoRen.Domain;

namespace lormevex.TalnoRen.Mobile.CustomControls.Misc
{   
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TriIconLabel : ContentView
    {
        // custom bindable properties

        public static readonly BindableProperty IconIdProperty = BindableProperty.Create(
            propertyName: "IconId", returnType: typeof(string), declaringType: typeof(TriIconLabel),
            defaultBindingMode: BindingMode.OneWay, propertyChanging: null, propertyChanged: null,
            defaultValue: null, validateValue: null, coerceValue: null);

        /// <summary>
        /// The default is 0, but the labels keep their own font size until this property is
        /// actually set or bound, because only a change reaches OnPropertyChanged.
        /// </summary>
        public static readonly BindableProperty IconSizeProperty = BindableProperty.Create(
            propertyName: "IconSize", returnType: typeof(double), declaringType: typeof(TriIconLabel),
            defaultBindingMode: BindingMode.OneWay, propertyChanging: null, propertyChanged: null,
            defaultValue: default(double), validateValue: null, coerceValue: null);

        public string IconId
        {
            get => (string)GetValue(IconIdProperty);
            set => SetValue(IconIdProperty, value);
        }

        /// <summary>
        /// FontSizeConverter lets XAML give named sizes such as Large as well as plain numbers.
        /// </summary>
        [Xamarin.Forms.TypeConverter(typeof(FontSizeConverter))]
        public double IconSize
        {
            get => (double)GetValue(IconSizeProperty);
            set => SetValue(IconSizeProperty, value);
        }
        
        // event handling

        public event PropertyChangedEventHandler IconLabelPropertyChanged;

        protected virtual void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler eh = IconLabelPropertyChanged;
            if (eh != null)
            {
                eh(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public TriIconLabel()
        {
            InitializeComponent();
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName); // base must be called first

            // Changes to IconId choose the glyphs and changes to IconSize resize them. Any other
            // property only reaches the base handler.
            if (propertyName == IconIdProperty.PropertyName)
            {
                // When IconId is null or empty, the labels keep showing whatever glyphs and
                // colours they held before.
                if (string.IsNullOrEmpty(IconId))
                {
                    return;
                }

                // Only the first character is matched. An IconId whose first character equals
                // IcoMoon.IMInvoice selects the invoice branch, whatever follows it. A character
                // matching none of the three constants changes nothing.
                var iconId = IconId[0].ToString();

                if (iconId == IcoMoon.IMInvoice)
                {
                    var color1 = Color.FromHex("#3c3d3e"); // darkest gray
                    var color2 = Color.FromHex("#d1d2d3"); // lightest gray
                    var color3 = Color.FromHex("#06838E"); // medium teal blue

                    icon1.Text = IcoMoon.IMInvoice;
                    icon2.Text = IcoMoon.IMInvoicePart2;
                    icon3.Text = IcoMoon.IMInvoicePart3;

                    icon1.TextColor = color1;
                    icon2.TextColor = color2;
                    icon3.TextColor = color3;
                }
                else if (iconId == IcoMoon.IMClaimForm)
                {
                    // This branch sets no colours, so the labels keep the colours from the XAML or
                    // from an icon shown earlier.
                    icon1.Text = IcoMoon.IMClaimForm;
                    icon2.Text = IcoMoon.IMClaimFormPart2;
                    icon3.Text = IcoMoon.IMClaimFormPart3;
                }
                else if (iconId == IcoMoon.IMDiagnosisForm)
                {
                    var color1 = Color.FromHex("#d1d2d3"); // lightest gray
                    var color2 = Color.FromHex("#812a8f"); // purple
                    var color3 = Color.FromHex("#3c3d3e"); // darkest gray

                    icon1.Text = IcoMoon.IMDiagnosisForm;
                    icon2.Text = IcoMoon.IMDiagnosisFormPart2;
                    icon3.Text = IcoMoon.IMDiagnosisFormPart3;

                    icon1.TextColor = color1;
                    icon2.TextColor = color2;
                    icon3.TextColor = color3;
                }
            }

            else if (propertyName == IconSizeProperty.PropertyName)
            {
                // The one IconSize value goes to all three glyphs, so the parts of the icon always
                // share a font size.
                icon1.FontSize = IconSize;
                icon2.FontSize = IconSize;
                icon3.FontSize = IconSize;
            }
        }
    }
}
