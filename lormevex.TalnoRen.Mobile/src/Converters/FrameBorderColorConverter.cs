using System;
using System.Globalization;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.Converters
{
    /// <summary>
    /// The border of a document thumbnail: purple once it holds an image, grey while it is an empty placeholder.
    /// </summary>
    public class FrameBorderColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null ? Color.FromHex("#812a8f") : Color.FromHex("#D6D6D6");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
