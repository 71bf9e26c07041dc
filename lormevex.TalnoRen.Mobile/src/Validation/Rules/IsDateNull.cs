using System;
using lormevex.TalnoRen.Mobile.Validation.Interfaces;

namespace lormevex.TalnoRen.Mobile.Validation
{
    /// <summary>
    /// A date that must be picked: the unset DateTime (default) fails.
    /// </summary>
    public class IsDateNull : IValidationRule<DateTime>
    {
        public string ValidationMessage { get; set; }

        public bool Check(DateTime value)
        {
            return value != default(DateTime);
        }
    }
}
