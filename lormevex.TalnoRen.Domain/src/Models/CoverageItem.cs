/*
 * A title and value pair of strings with no formatting or validation.
 */
namespace lormevex.TalnoRen.Domain.Models
{
    public class CoverageItem
    {
        #region Properties

        public string Title { get; set; }

        public string Value { get; set; }

        #endregion Properties
    }
}
