/*
 * Lists pet policy details alongside a single EarliestClaimDate shared by all pets.
 */
using BraraRa.Models.SubmitAClaim;
using System;
using System.Collections.Generic;

namespace BraraRa.Models.Responses
{
    public class SubmitAClaimPolicyDetailsResponse
    {

        public IList<PetPolicyDetails> PetPolicyDetails { get; set; }
        public DateTime EarliestClaimDate { get; set; }
    }

    
}
