/*
 * Reusable checkbox control that pairs an icon with a text label laid out in XAML. Each bindable
 * property pushes its new value into the named XAML elements from its change callback, so those
 * callbacks rely on InitializeComponent having created the elements. Tapping the grid flips
 * IsChecked, and the IsChecked callback keeps the icon glyph in step with the value.
 */
using lormevex.TalnoRen.Domain;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.Misc
{
    public partial class CheckBoxWithLabel : ContentView
    {
        /// <summary>
        /// Copies the new text straight onto the label, and a null value clears it.
        /// </summary>
        public static readonly BindableProperty LabelTextProperty = BindableProperty.Create("LabelText", typeof(string), typeof(CheckBoxWithLabel), null, BindingMode.OneWay, null, (bindable, oldValue, newValue) =>
        {
            (bindable as CheckBoxWithLabel).CheckboxLabel.Text = newValue?.ToString();
        });

        public string LabelText
        {
            get => (string)GetValue(LabelTextProperty);
            set => SetValue(LabelTextProperty, value);
        }

        /// <summary>
        /// Only a true value changes layout: the icon and label are pinned to the top, and the icon
        /// is pushed down by a 5-unit top margin.
        /// </summary>
        public static readonly BindableProperty AlignTopProperty = BindableProperty.Create("AlignTop", typeof(bool), typeof(CheckBoxWithLabel), false, BindingMode.OneWay, null, (bindable, oldValue, newValue) =>
        {
            var checkBox = bindable as CheckBoxWithLabel;
            if (checkBox.AlignTop)
            {
                checkBox.CheckboxIcon.VerticalOptions = LayoutOptions.Start;
                checkBox.CheckboxLabel.VerticalOptions = LayoutOptions.Start;
                checkBox.CheckboxLabel.VerticalTextAlignment = TextAlignment.Start;
                checkBox.CheckboxIcon.Margin = new Thickness(0, 5, 0, 0);
            }
        });

        public bool AlignTop
        {
            get => (bool)GetValue(AlignTopProperty);
            set => SetValue(AlignTopProperty, value);
        }

        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create("IsChecked", typeof(bool), typeof(CheckBoxWithLabel), false, BindingMode.OneWay, null, (bindable, oldValue, newValue) =>
        {
            (bindable as CheckBoxWithLabel).UpdateIcon();
        });

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        public CheckBoxWithLabel()
        {
            InitializeComponent();
            // The default false never fires the IsChecked callback, so the unchecked glyph is set
            // here explicitly.
            CheckboxIcon.IconId = IcoMoon.IMCheckoxUnchecked;
            var tapGesture = new TapGestureRecognizer();
            // Sets the glyph and then IsChecked, and the property change also runs UpdateIcon,
            // which picks the same glyph.
            tapGesture.Tapped += (sender, e) =>
            {
                if (IsChecked)
                {
                    CheckboxIcon.IconId = IcoMoon.IMCheckoxUnchecked;
                    IsChecked = false;
                }
                else
                {
                    CheckboxIcon.IconId = IcoMoon.IMCheckboxChecked;
                    IsChecked = true;
                }
            };
            CheckBoxGrid.GestureRecognizers.Add(tapGesture);
        }

        void UpdateIcon()
        {
            if (IsChecked)
            {
                CheckboxIcon.IconId = IcoMoon.IMCheckboxChecked;
            }
            else
            {
                CheckboxIcon.IconId = IcoMoon.IMCheckoxUnchecked;
            }
        }
    }
}
