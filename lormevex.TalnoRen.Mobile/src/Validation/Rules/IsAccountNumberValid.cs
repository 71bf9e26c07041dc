using System.Linq;
using lormevex.TalnoRen.Mobile.Validation.Interfaces;

namespace lormevex.TalnoRen.Mobile.Validation
{
    /// <summary>
    /// A bank account number: digits only, entered on a numeric keyboard; empty or blank fails.
    /// </summary>
    public class IsAccountNumberValid : IValidationRule<string>
    {
        public string ValidationMessage { get; set; }

        public bool Check(string value)
        {
            var number = value?.Trim();
            return !string.IsNullOrEmpty(number) && number.All(char.IsDigit);
        }
    }
}
