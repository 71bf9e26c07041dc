using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using lormevex.TalnoRen.Mobile.Validation.Interfaces;

namespace lormevex.TalnoRen.Mobile.Validation
{
    /// <summary>
    /// The rules of one field. Validate checks a value against them in order: IsValid tells whether all passed, and
    /// ErrorMessage holds the message of the first rule that failed (null when all passed), for the view's
    /// ValidationMessage. A field starts valid, so no message shows before the first check.
    /// </summary>
    public class ValidationObject<T> : ObservableObject
    {
        private bool _isValid = true;
        private string _errorMessage;

        public List<IValidationRule<T>> Rules { get; } = new List<IValidationRule<T>>();

        public bool IsValid
        {
            get { return _isValid; }
            set { Set(ref _isValid, value); }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { Set(ref _errorMessage, value); }
        }

        public bool Validate(T value)
        {
            var failedRule = Rules.FirstOrDefault(rule => !rule.Check(value));
            ErrorMessage = failedRule?.ValidationMessage;
            IsValid = failedRule == null;
            return IsValid;
        }
    }
}
