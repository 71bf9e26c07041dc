/*
 * Holds shared helpers: turning a string dictionary into display/value pairs, and shifting dates
 * into the America/New_York zone for the mappers.
 */
using System;
using System.Collections.Generic;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Domain.Resources;

namespace lormevex.TalnoRen.Domain.Helpers
{
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// Each key becomes the display text and each value the stored value, in the dictionary's
        /// enumeration order.
        /// </summary>
        public static List<ValidValue<string>> MapDictionaryToValidValues(this IDictionary<string, string> dict)
        {
            var validValues = new List<ValidValue<string>>();
            foreach (KeyValuePair<string, string> item in dict)
            {
                var vv = new ValidValue<string>
                {
                    DisplayText = item.Key,
                    Value = item.Value
                };
                validValues.Add(vv);
            }
            return validValues;
        }

        /// <summary>
        /// Converts UTC to EST, or returns the orignal date is an exception is thrown
        /// </summary>
        /// <param name="date"></param>
        /// <returns>EST representation of the date provided</returns>
        public static DateTime ConvertToZalrivioDateTime(this DateTime date)
        {
            try
            {
                // ConvertTime takes the source zone from date.Kind, so Unspecified values are
                // treated as local time. If the zone id is not found on the host or the conversion
                // fails, the date is returned unchanged.
                return TimeZoneInfo.ConvertTime(date, TimeZoneInfo.FindSystemTimeZoneById("America/New_York"));
            }
            catch (Exception)
            {
                return date;
            }
        }
    }
}
