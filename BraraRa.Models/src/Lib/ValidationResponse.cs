/*
 * Reports validity with a list of error messages; the list is null until it is assigned.
 */
using System.Collections.Generic;

namespace BraraRa.Models.Lib
{
    public class ValidationResponse
    {
        public bool IsValid { get; set; }
        public IList<string> ErrorMessages { get; set; }
    }
}
