using lormevex.TalnoRen.Mobile.Validation.Interfaces;

namespace lormevex.TalnoRen.Mobile.Validation
{
    /// <summary>
    /// An amount within Minimum and Maximum, both included.
    /// </summary>
    public class DecimalLessThanGreaterThanRule : IValidationRule<decimal>
    {
        public string ValidationMessage { get; set; }

        public decimal Minimum { get; set; }

        public decimal Maximum { get; set; }

        public bool Check(decimal value)
        {
            return value >= Minimum && value <= Maximum;
        }
    }
}
