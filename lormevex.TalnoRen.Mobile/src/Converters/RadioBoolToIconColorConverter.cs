using System;
using System.Globalization;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.Converters
{
    /// <summary>
    /// The colour of a radio button's icon: purple while selected, grey otherwise. IconLabel.IconColor binds
    /// two-way, so purple converts back to true.
    /// </summary>
    public class RadioBoolToIconColorConverter : IValueConverter
    {
        private static readonly Color SelectedColor = Color.FromHex("#812a8f");

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool selected && selected ? SelectedColor : Color.FromHex("#666666");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is Color color && color == SelectedColor;
        }
    }
}
