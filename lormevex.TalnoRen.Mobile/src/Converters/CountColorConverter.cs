/*
 * Maps a bound collection to a hex color string: "#06838e" for a non-empty IList, and "#D6D6D6"
 * for an empty list, null or any value that is not an IList.
 */
using lormevex.TalnoRen.Domain.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.Converters
{
    public class CountColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var list = value as IList;
            string resultColor = "#D6D6D6";
            if (list != null)
            {
                if (list.Count > 0)
                {
                    resultColor = "#06838e";
                }
            }
            return resultColor;
        }

        /// <summary>
        /// Conversion is one-way; binding back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

}
