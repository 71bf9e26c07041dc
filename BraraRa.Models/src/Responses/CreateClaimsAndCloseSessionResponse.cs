using BraraRa.Models.Lib;
using System.Collections.Generic;

namespace BraraRa.Models.Responses
{
    /// <summary>
    /// Claims created when the session is closed, with pet pictures for the reply.
    /// </summary>
    public class CreateClaimsAndCloseSessionResponse
    {
        public List<CreatedClaimResponse> CreatedClaims { get; set; }
        public List<PetDetails> PetPictureDetails { get; set; }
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
