/*
 * Bundles a claim with its pet, names, deductible text and messages, splitting the newest message
 * from older ones, plus flags for showing the EOB and older messages.
 */
using BraraRa.Models.DTO;
using System.Collections.Generic;

namespace BraraRa.Models.Responses
{
    public class ClaimDetailsResponse
    {
        public PetSummaryDto PetDetails { get; set; }
        public ClaimSummaryDto ClaimDetails { get; set; }
        public string PetParentFirstName { get; set; }
        public string AdjusterFirstName { get; set; }
        public string MinusHealthPetDed { get; set; }
        public PetParentMessageDto NewestMessage { get; set; }
        public List<PetParentMessageDto> OldMessages { get; set; }
        public bool ShowEob { get; set; }
        public bool ShowOldMessages { get; set; }
    }
}
