using BraraRa.Models.Responses;
using System.Collections.Generic;

namespace BraraRa.Models.SubmitAClaim
{
    /// <summary>
    /// Reply for submitting a session: the claims created plus two flags for full or partial
    /// success.
    /// </summary>
    public class CreateClaimAndInvoiceResponse
    {
        /// <summary>
        /// May be null or empty when nothing was created; check before iterating.
        /// </summary>
        public List<CreatedClaimResponse> CreatedClaims { get; set; }
        
		/// <summary>
		/// There was an Success with submitting the claim
		/// </summary>
        public bool Success { get; set; }

		/// <summary>
		/// P5-478 - it was submitted but the Dynamics account/service failed - this is a reversal
		/// and we wont show errors
		/// </summary>
        public bool SubmittedButNotCreated { get; set; }
    }
}
