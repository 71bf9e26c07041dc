/*
 * Carries a header line and a list of message strings; Messages stays null until assigned.
 */
using System.Collections.Generic;

namespace lormevex.TalnoRen.Domain.Models
{
    public class ChangeCoveragePetSummary
    {
        public string HeaderText { get; set; }
        public IList<string> Messages { get; set; }
    }
}
