/*
 * Pairs a ShowEOB flag with a Message list; the empty constructor leaves the flag false and the
 * list null.
 */
using System.Collections.Generic;

namespace lormevex.TalnoRen.Domain.Models
{
    public class ClaimDetails
    {
        #region Constructors

        public ClaimDetails()
        {
        }

        #endregion Constructors

        #region Properties

        public bool ShowEOB { get; set; }
        public List<Message> Messages { get; set; }

        #endregion Properties
    }
}
