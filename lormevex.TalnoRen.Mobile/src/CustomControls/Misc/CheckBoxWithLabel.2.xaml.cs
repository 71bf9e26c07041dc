/*
 * Builds a check box from a text label and an icon label. Each of its four bindable properties has
 * a change callback that pushes the new value onto a child view. The checked state is read back
 * from the bindable store by UpdateIcon, which picks the check glyph or the empty glyph. The
 * public CLR properties are write-only and assign the child views directly, so setting them never
 * calls SetValue or changes what GetValue returns.
 */
using lormevex.TalnoRen.Domain.Constant;
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.CustomControls.Misc
{
    public partial class CheckBoxWithLabel : ContentView
    {
        #region Variable Defines

        /// <summary>
        /// The callback copies the bound string straight into Label.Text and does not go through
        /// the LabelText setter.
        /// </summary>
        public static readonly BindableProperty LabelTextProperty = BindableProperty.Create(nameof(LabelText), typeof(string), typeof(CheckBoxWithLabel), (object)null, BindingMode.OneWay, (BindableProperty.ValidateValueDelegate)null, (BindableProperty.BindingPropertyChangedDelegate)((bindable, oldValue, newValue) => ((CheckBoxWithLabel)bindable).Label.Text = (string)newValue));

        /// <summary>
        /// The callback hands the value to the AlignTop setter below, which adjusts the icon's
        /// vertical placement.
        /// </summary>
        public static readonly BindableProperty AlignTopProperty = BindableProperty.Create(nameof(AlignTop), typeof(bool), typeof(CheckBoxWithLabel), (object)null, BindingMode.OneWay, (BindableProperty.ValidateValueDelegate)null, (BindableProperty.BindingPropertyChangedDelegate)((bindable, oldValue, newValue) => ((CheckBoxWithLabel)bindable).AlignTop = (bool)newValue));

        /// <summary>
        /// The default is false, and a bindable property runs its change callback only when the
        /// value changes, so the icon is first updated when IsChecked becomes true.
        /// </summary>
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(CheckBoxWithLabel), (object)false, BindingMode.OneWay, (BindableProperty.ValidateValueDelegate)null, (BindableProperty.BindingPropertyChangedDelegate)((bindable, oldValue, newValue) => ((CheckBoxWithLabel)bindable).UpdateIcon()));

        /// <summary>
        /// With Color.Default as the default, the callback does not run until a different color is
        /// bound, so the icon keeps the text color it was created with.
        /// </summary>
        public static readonly BindableProperty IconLabelColorProperty = BindableProperty.Create(nameof(IconLabelColor), typeof(Color), typeof(CheckBoxWithLabel), (object)Color.Default, BindingMode.OneWay, (BindableProperty.ValidateValueDelegate)null, (BindableProperty.BindingPropertyChangedDelegate)((bindable, oldValue, newValue) => ((CheckBoxWithLabel)bindable).IconLabel.TextColor = (Color)newValue));

        #endregion

        public CheckBoxWithLabel()
        {
            InitializeComponent();
        }

        #region Dependency Property Changed Handlers

        public string LabelText
        {
            set
            {
                Label.Text = value;
            }
        }

        public bool AlignTop
        {
            set
            {
                // True pins the icon to the top and pulls in the space below it with a bottom
                // margin of -10.
                if (value == true)
                {
                    IconLabel.VerticalOptions = LayoutOptions.Start;

                    IconLabel.Margin = new Thickness(0,0,0,-10);
                }
                else
                {
                    IconLabel.VerticalOptions = LayoutOptions.Center;
                }
            }
        }

        public bool IsChecked
        {
            set
            {
                if(value == true)
                {
                    IconLabel.IconSource = IconFont.Check;
                }
                else
                {
                    IconLabel.IconSource = IconFont.None;
                }

            }
        }

        #endregion

        #region Utilities

        /// <summary>
        /// Reads the stored IsChecked value rather than taking a parameter, so the icon follows
        /// whatever SetValue or a binding last stored.
        /// </summary>
        private void UpdateIcon()
        {
            if ((bool)GetValue(IsCheckedProperty) == true)
                IconLabel.IconSource = IconFont.Check;
            else
                IconLabel.IconSource = IconFont.None;
        }

        #endregion

        public Color IconLabelColor
        {
            set
            {
                IconLabel.TextColor = value;
            }
        }

        private void DummyButton_Clicked(object sender, EventArgs e)
        {
        }
    }
}
