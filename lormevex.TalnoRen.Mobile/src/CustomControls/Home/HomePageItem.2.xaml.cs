/*
 * Tappable item view built from a background grid, a text label and an IconLabel. Each bindable
 * property has only a setter, and its static change callback copies the new value into those child
 * controls, so the children hold the visible state. Color sets the text and icon color plus a
 * background at 15% alpha. Disabled dims whatever colors are current at that moment, so setting
 * Color after Disabled replaces the dimmed colors with full ones. A tap runs the stored Command.
 */
using System;
using System.Windows.Input;
using lormevex.TalnoRen.Mobile.CustomControls.Misc;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePageItem : ContentView
    {
        public HomePageItem()
        {
            InitializeComponent();
        }

        public static readonly BindableProperty DisabledProperty =
            BindableProperty.Create(
                propertyName: "Disabled",
                returnType: typeof(Boolean),
                declaringType: typeof(HomePageItem),
                defaultValue: false,
                propertyChanged: OnDisabledChanged);

        /// <summary>
        /// Dims the item by halving the alpha of the label's current text color and the icon's
        /// current color, and disables the grid so it stops taking input. Example: a white text
        /// color with alpha 1 becomes alpha 0.5. Passing false multiplies by 1, which keeps
        /// whatever alpha the colors already have.
        /// </summary>
        static void OnDisabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // newValue arrives boxed as object; null or a non-bool gives null here, and the change
            // is ignored.
            var value = newValue as Boolean?;
            if(value != null)
            {
                var btn = ((HomePageItem)bindable);
                // The icon color is read through the IconLabel's bindable property because
                // IconLabel.IconColor has only a setter.
                var iconColor = (Xamarin.Forms.Color)btn.iconLabel.GetValue(IconLabel.IconColorProperty);
                btn.backgroundGrid.IsEnabled = !(bool) value;
                btn.label.TextColor = (bool) value ? btn.label.TextColor.MultiplyAlpha(.50) : btn.label.TextColor.MultiplyAlpha(1);
                btn.iconLabel.IconColor = (bool)value ? iconColor.MultiplyAlpha(.50) : iconColor.MultiplyAlpha(1);
            }
        }

        public bool Disabled
        {
            set { SetValue(DisabledProperty, value); }
        }

        
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(
                propertyName: "Text",
                returnType: typeof(System.String),
                declaringType: typeof(HomePageItem),
                defaultValue: "(Text)",
                propertyChanged: OnTextChanged);

        /// <summary>
        /// Each space becomes a line break, so every word sits on its own line: "Two Words" is
        /// shown as "Two" above "Words". A null value is ignored and the label keeps its text.
        /// </summary>
        static void OnTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var value = newValue as System.String;
            if(value != null)
            {
                ((HomePageItem)bindable).label.Text = ((string)value).Replace(" ", "\n");
            }
        }

        public string Text
        {
            set { SetValue(TextProperty, value); }
        }



        public static readonly BindableProperty ColorProperty =
            BindableProperty.Create(
                propertyName: "Color",
                returnType: typeof(Xamarin.Forms.Color),
                declaringType: typeof(HomePageItem),
                defaultValue: Xamarin.Forms.Color.White,
                propertyChanged: OnColorChanged);

        /// <summary>
        /// One color drives the whole item: the text and icon get it as is, and BackColor gets it
        /// at 15% alpha, so opaque white becomes white with alpha 0.15.
        /// </summary>
        static void OnColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var value = newValue as Xamarin.Forms.Color?;
            if (value != null)
            {
                var item = (HomePageItem) bindable;
                item.label.TextColor = (Xamarin.Forms.Color)value;
                item.iconLabel.IconColor = (Xamarin.Forms.Color)value;
                item.BackColor = ((Xamarin.Forms.Color)value).MultiplyAlpha(.15);
            }
        }

        public Xamarin.Forms.Color Color
        {
            set { SetValue(ColorProperty, value); }
        }

       
        public static readonly BindableProperty IconIdProperty =
            BindableProperty.Create(
                propertyName: "IconId",
                returnType: typeof(System.String),
                declaringType: typeof(HomePageItem),
                defaultValue: null,
                propertyChanged: OnIconIdChanged);

        /// <summary>
        /// Passes the icon text on to the IconLabel; a null id is ignored, so the icon keeps its
        /// previous text.
        /// </summary>
        static void OnIconIdChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var value = newValue as System.String;
            if (value != null)
            {
                ((HomePageItem)bindable).iconLabel.IconId = value;
            }
        }

        public string IconId
        {
            set { SetValue(IconIdProperty, value); }
        }



        /// <summary>
        /// Has no change callback; the value is only read back in OnTapped.
        /// </summary>
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(
                propertyName: "Command",
                returnType: typeof(System.Windows.Input.ICommand),
                declaringType: typeof(HomePageItem),
                defaultValue: null);

        public System.Windows.Input.ICommand Command
        {
            set { SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// Runs the command stored in CommandProperty with a null parameter; the null-conditional
        /// call makes a tap do nothing when no command was set.
        /// </summary>
        private void OnTapped(object s, EventArgs e)
        {
            ((ICommand)GetValue(CommandProperty))?.Execute(null);
        }

    }
}
