/*
 * Supplies coverage choices for a policy change: string-keyed option dictionaries for annual
 * maximum, deductible, copay and wellness plan, plus pet parent data, an accident-only reason,
 * validation messages, and a no-adjustment flag.
 */
using BraraRa.Models.ChangeCoverage;
using System.Collections.Generic;

namespace BraraRa.Models.Responses
{
    public class SelectAPolicyCoverageDetailsResponse
    {
        public PetParentData PetParentData { get; set; }
        public string AccidentOnlyReason { get; set; }
        public List<string> ValidationMessages { get; set; }
        public IDictionary<string, string> AnnualMaxOptions { get; set; }
        public IDictionary<string, string> DeductibleOptions { get; set; }
        public IDictionary<string, string> CopayOptions { get; set; }
        public IDictionary<string, string> WellnessPlanOptions { get; set; }
        public bool CantAdjustCoverage { get; set; }
    }
}
