/*
 * Row of an icon label, lblIcon, followed by a main text label, lblMain, each with its own text
 * and color. Every bindable property has only a setter, and its static callback copies the new
 * value into the matching child label. TextColor and IconColor are independent, so the text and
 * the icon can differ in color, and both default to white.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.Misc
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IconRtTextLabel : ContentView
    {
        public IconRtTextLabel()
        {
            InitializeComponent();
        }


        public static readonly BindableProperty LabelTextProperty =
            BindableProperty.Create(
                propertyName: "LabelText",
                returnType: typeof(System.String),
                declaringType: typeof(IconRtTextLabel),
                defaultValue: "(label)",
                propertyChanged: OnLabelTextChanged);

        /// <summary>
        /// Prefixes one space so the text does not touch the icon: "Help" is shown as " Help". A
        /// null value leaves the previous text.
        /// </summary>
        static void OnLabelTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var value = newValue as System.String;
            if (value != null)
                ((IconRtTextLabel)bindable).lblMain.Text = $" {value}";
        }

        public string LabelText
        {
            set { SetValue(LabelTextProperty, value); }
        }


        public static readonly BindableProperty IconIdProperty =
            BindableProperty.Create(
                propertyName: "IconId",
                returnType: typeof(System.String),
                declaringType: typeof(IconRtTextLabel),
                defaultValue: "",
                propertyChanged: OnIconIdChanged);

        /// <summary>
        /// A null value can still arrive through a binding, which sets the bindable property
        /// without going through the setter; in that case the icon is left unchanged.
        /// </summary>
        static void OnIconIdChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var value = newValue as System.String;
            if (value != null)
                ((IconRtTextLabel)bindable).lblIcon.Text = value;
        }

        public string IconId
        {
            // Appending an empty string turns null into "", so clearing IconId through this setter
            // empties the icon label instead of being skipped by the null check in
            // OnIconIdChanged.
            set { SetValue(IconIdProperty, value+""); }
        }



        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(
                propertyName: "Command",
                returnType: typeof(System.Windows.Input.ICommand),
                declaringType: typeof(IconRtTextLabel),
                defaultValue: null);

        public System.Windows.Input.ICommand Command
        {
            set { SetValue(CommandProperty, value); }
        }

        public static readonly BindableProperty TextColorProperty =
           BindableProperty.Create(
               propertyName: "TextColor",
               returnType: typeof(Xamarin.Forms.Color),
               declaringType: typeof(IconRtTextLabel),
               defaultValue: Xamarin.Forms.Color.White,
               propertyChanged: OnTextColorChanged);

        /// <summary>
        /// Colors only lblMain; the icon keeps the color it got from IconColor.
        /// </summary>
        static void OnTextColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var value = newValue as Xamarin.Forms.Color?;
            if (value != null)
                ((IconRtTextLabel)bindable).lblMain.TextColor = (Xamarin.Forms.Color)value;
        }

        public Xamarin.Forms.Color TextColor
        {
            set { SetValue(TextColorProperty, value); }
        }

        public static readonly BindableProperty IconColorProperty =
            BindableProperty.Create(
                propertyName: "IconColor",
                returnType: typeof(Xamarin.Forms.Color),
                declaringType: typeof(IconRtTextLabel),
                defaultValue: Xamarin.Forms.Color.White,
                propertyChanged: OnIconColorChanged);

        /// <summary>
        /// Colors only lblIcon, independent of TextColor.
        /// </summary>
        static void OnIconColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var value = newValue as Xamarin.Forms.Color?;
            if (value != null)
                ((IconRtTextLabel)bindable).lblIcon.TextColor = (Xamarin.Forms.Color)value;
        }

        public Xamarin.Forms.Color IconColor
        {
            set { SetValue(IconColorProperty, value); }
        }

    }
}
