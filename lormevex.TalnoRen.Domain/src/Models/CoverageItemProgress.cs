/*
 * Pairs a title and description with a double Progress whose range is not enforced here.
 */
using System;

namespace lormevex.TalnoRen.Domain.Models
{
    public class CoverageItemProgress
    {
        #region Properties

        public string Title { get; set; }

        public string Description { get; set; }
        public double Progress { get; set; }

        #endregion Properties
    }
}
