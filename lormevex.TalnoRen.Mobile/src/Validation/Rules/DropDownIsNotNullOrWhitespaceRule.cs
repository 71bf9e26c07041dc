using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.Validation.Interfaces;

namespace lormevex.TalnoRen.Mobile.Validation
{
    /// <summary>
    /// A picker that must have a choice: no item, or an item with a blank key, fails.
    /// </summary>
    public class DropDownIsNotNullOrWhitespaceRule : IValidationRule<DropDownItem>
    {
        public string ValidationMessage { get; set; }

        public bool Check(DropDownItem value)
        {
            return value != null && !string.IsNullOrWhiteSpace(value.Key);
        }
    }
}
