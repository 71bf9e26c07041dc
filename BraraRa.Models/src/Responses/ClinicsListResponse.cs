/*
 * Wraps a list of clinics; the list is null unless assigned.
 */
using BraraRa.Models.SubmitAClaim;
using System.Collections.Generic;

namespace BraraRa.Models.Responses
{
    public class ClinicsListResponse
    {
        public IList<Clinic> Clinics { get; set; }
    }
}
