using System;
using lormevex.TalnoRen.Mobile.Validation.Interfaces;

namespace lormevex.TalnoRen.Mobile.Validation
{
    /// <summary>
    /// A date that must not be before EarliestDate (days compared, times ignored): a date on EarliestDate passes,
    /// the day before fails.
    /// </summary>
    public class IsDateBeforeRule : IValidationRule<DateTime>
    {
        public string ValidationMessage { get; set; }

        public DateTime EarliestDate { get; set; }

        public bool Check(DateTime value)
        {
            return value.Date >= EarliestDate.Date;
        }
    }
}
