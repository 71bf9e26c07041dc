using System.Collections.Generic;
using lormevex.TalnoRen.Mobile.Validation.Interfaces;

namespace lormevex.TalnoRen.Mobile.Validation
{
    /// <summary>
    /// A value that must be set: null or the type's default fails, so a bool passes only when true.
    /// </summary>
    public class IsNotNullOrDefault<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            return value != null && !EqualityComparer<T>.Default.Equals(value, default(T));
        }
    }
}
