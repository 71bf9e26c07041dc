/*
 * Three display strings for a progress step; StatusNumber is text, not a number type.
 */
namespace lormevex.TalnoRen.Domain.Models
{
    public class ProgressItem
    {
        #region Properties

        public string StatusString { get; set; }

        public string StatusImage { get; set; }

        public string StatusNumber { get; set; }

        #endregion Properties
    }
}
