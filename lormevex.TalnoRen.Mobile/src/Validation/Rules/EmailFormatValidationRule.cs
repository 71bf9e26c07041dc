using System.Text.RegularExpressions;
using lormevex.TalnoRen.Mobile.Validation.Interfaces;

namespace lormevex.TalnoRen.Mobile.Validation
{
    /// <summary>
    /// The form of an email address: one @ with a name before it and a dotted domain after it, no spaces. Every
    /// caller pairs it with StringIsNotNullOrWhitespaceRule on its own field, which reports an empty address, so
    /// empty text passes here and only one message shows for it.
    /// </summary>
    public class EmailFormatValidationRule : IValidationRule<string>
    {
        private static readonly Regex EmailRegex = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s.]+$");

        public string ValidationMessage { get; set; }

        public bool Check(string value)
        {
            return string.IsNullOrWhiteSpace(value) || EmailRegex.IsMatch(value.Trim());
        }
    }
}
