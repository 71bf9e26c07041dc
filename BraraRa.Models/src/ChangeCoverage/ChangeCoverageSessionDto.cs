/*
 * Carries one change-coverage session: the original and temporary PetParentData, the policy id and
 * number, audit fields and nullable status flags.
 */
using System;

namespace BraraRa.Models.ChangeCoverage
{
    public class ChangeCoverageSessionDto
    {
        public ChangeCoverageSessionDto(Guid sessionId, DateTime createdOn)
        {
            SessionId = sessionId;
            CreatedOn = createdOn;
        }

        /// <summary>
        /// Starts a fresh session with a new random Guid and the local DateTime.Now as CreatedOn.
        /// </summary>
        public ChangeCoverageSessionDto()
        {
            SessionId = Guid.NewGuid();
            CreatedOn = DateTime.Now;
        }

        public PetParentData OriginalPetParent { get; set; }

        public PetParentData TempPetParent { get; set; }

        public Guid OriginalPolicyId { get; set; }

        public string PolicyNumber { get; set; }

        public DateTime LastTouched { get; set; }

        /// <summary>
        /// CreatedOn and SessionId have no setter, so only a constructor can set them; the
        /// two-argument one restores stored values.
        /// </summary>
        public DateTime CreatedOn { get; }

        public bool? PreventEntry { get; set; }

        public bool? Converted { get; set; }

        public string CreatedBy { get; set; }

        public string LastModifiedBy { get; set; }

        public Guid SessionId { get; }
    }
}
