using System;
using System.Globalization;
using lormevex.TalnoRen.Domain;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.Converters
{
    /// <summary>
    /// The icon of a radio button: the filled radio while selected, the empty one otherwise. IconLabel.IconId
    /// binds two-way, so the filled radio converts back to true.
    /// </summary>
    public class RadioBoolToIconTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool selected && selected ? IcoMoon.IMRadioSelected : IcoMoon.IMRadio;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return IcoMoon.IMRadioSelected.Equals(value);
        }
    }
}
