using System;
using System.Globalization;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.Converters
{
    /// <summary>
    /// An amount as currency text in the given culture ("C", as the app formats amounts elsewhere), e.g. 1234.5
    /// gives $1,234.50 in en-US; a value that is not a number is shown as it is.
    /// </summary>
    public class CurrencyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is IFormattable amount ? amount.ToString("C", culture) : value?.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
