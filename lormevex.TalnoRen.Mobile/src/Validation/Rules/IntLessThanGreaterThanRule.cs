using lormevex.TalnoRen.Mobile.Validation.Interfaces;

namespace lormevex.TalnoRen.Mobile.Validation
{
    /// <summary>
    /// A whole number within Minimum and Maximum, both included.
    /// </summary>
    public class IntLessThanGreaterThanRule : IValidationRule<int>
    {
        public string ValidationMessage { get; set; }

        public int Minimum { get; set; }

        public int Maximum { get; set; }

        public bool Check(int value)
        {
            return value >= Minimum && value <= Maximum;
        }
    }
}
