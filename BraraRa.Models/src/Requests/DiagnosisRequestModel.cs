/*
 * Searches diagnoses for one pet by text, with prior diagnosis codes as Guids and a flag for
 * fetching them.
 */
using System;
using System.Collections.Generic;

namespace BraraRa.Models.Requests
{
    public class DiagnosisRequestModel
    {
        public Guid PetId { get; set; }
        public string SearchString { get; set; }
        public List<Guid> PreviousDiagnosisCodes { get; set; }
        public bool FetchPreviousDiagnosisCodes { get; set; }
    }
}
