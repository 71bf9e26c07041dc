using System;
using System.Globalization;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.Converters
{
    /// <summary>
    /// Text in lower case, in the given culture; null stays null.
    /// </summary>
    public class StringToLowerCase : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value?.ToString().ToLower(culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
