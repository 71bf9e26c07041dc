/*
 * Pairs a claim summary with the pet name and an hours string.
 */
using BraraRa.Models.DTO;

namespace BraraRa.Models.Responses
{
    public class ContactClaimsInfoResponse
    {
        public ClaimSummaryDto ClaimDetails { get; set; }
        public string PetName { get; set; }
        public string Hours { get; set; }
    }
}
