/*
 * Computes how much of an allowance is left as a fraction, remaining divided by total, parsing
 * currency text in the current culture. The string overload parses the remaining amount and hands
 * it to the decimal overload, which parses the total and divides.
 */
using System;
using System.Globalization;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Domain.Resources;

namespace lormevex.TalnoRen.Domain.Helpers
{
    public static partial class ExtensionMethods
    {
        private static decimal CalculateRemainingPercentage(string remaining, string total)
        {
            decimal dec_remaining;
            try
            {
                // Remaining text that does not parse counts as 1.
                if (!decimal.TryParse(remaining, NumberStyles.Currency, CultureInfo.CurrentCulture.NumberFormat, out dec_remaining))
                {
                    dec_remaining = decimal.One;
                }
            }
            catch (Exception)
            {
                dec_remaining = 0;
            }
            return CalculateRemainingPercentage(dec_remaining, total);
        }

        private static decimal CalculateRemainingPercentage(decimal remaining, string total)
        {
            decimal dec_total;
            decimal dec_return;
            try
            {
                // An unparsable total counts as 1, so the result is then the remaining amount
                // itself. A zero total makes the division throw, and the result is 0. Example: 30
                // against "$120.00" gives 0.25 under en-US.
                if (!decimal.TryParse(total, NumberStyles.Currency, CultureInfo.CurrentCulture.NumberFormat, out dec_total))
                {
                    dec_total = decimal.One;
                }
                dec_return = remaining / dec_total;
            }
            catch (Exception)
            {
                dec_return = 0;
            }
            return dec_return;
        }
    }
}
