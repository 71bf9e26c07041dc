/*
 * A policy Guid paired with two plain name strings, one for display.
 */
using System;

namespace lormevex.TalnoRen.Domain.Models
{
    public class PolicyItem
    {
        #region Properties

        public string PolicyName { get; set; }

        public Guid PolicyID { get; set; }

        public string PolicyDisplayName { get; set; }

        #endregion Properties
    }
}
