using System;
using System.Globalization;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.Converters
{
    /// <summary>
    /// Passes a change from the source to the view unchanged and never back: ConvertBack does nothing, so a
    /// two-way binding through it acts as one-way.
    /// </summary>
    public class OneWayChangedEventConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
