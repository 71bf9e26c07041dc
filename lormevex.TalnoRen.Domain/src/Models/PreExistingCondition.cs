/*
 * A condition with its status text and a nullable first-noted date that is null until set.
 */
using System;

namespace lormevex.TalnoRen.Domain.Models
{
    public class PreExistingCondition
    {
        #region Properties

        public DateTime? FirstNoted { get; set; }

        public string Condition { get; set; }

        public string Status { get; set; }

        #endregion Properties
    }
}
