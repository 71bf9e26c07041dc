using System;
using System.Globalization;
using lormevex.TalnoRen.Domain;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.Converters
{
    /// <summary>
    /// True when the value is set, false when it is null; the parameter Strings.invert turns it round (true while
    /// the value is null).
    /// </summary>
    public class NullToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var hasValue = value != null;
            return Strings.invert.Equals(parameter) ? !hasValue : hasValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
