/*
 * Pairs a typed value with the text shown for it.
 */
namespace lormevex.TalnoRen.Domain.Models
{
    public class ValidValue<T>
    {
        #region Properties

        public string DisplayText { get; set; }
        public T Value { get; set; }
        #endregion Properties
    }
}
