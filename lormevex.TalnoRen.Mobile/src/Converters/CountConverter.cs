using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.Converters
{
    /// <summary>
    /// The number of items in a list, e.g. a pet's active claims; null gives 0.
    /// </summary>
    public class CountConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value as ICollection)?.Count ?? 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
