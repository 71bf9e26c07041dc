/*
 * Picks a text color from the bound value. A non-empty string gives "#812a8f" and an empty one
 * gives Color.Black; a bool gives "#ffffff" for true and "#000000" for false; null or any other
 * type returns null.
 */
using lormevex.TalnoRen.Domain.Resources;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.Converters
{
    public class TextColorConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var type = value?.GetType();
            if (type == typeof(string))
            {
                return  ! string.IsNullOrEmpty(value.ToString()) ? Color.FromHex("#812a8f") : Color.Black;
            }
            else if(type == typeof(bool))
            {
                bool? hasValue = value as bool?;
                return Color.FromHex(hasValue == false ? "#000000" : "#ffffff");
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Only one-way bindings are supported; ConvertBack throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
