/*
 * Saves one pet's coverage choices, by pet index, into a session and records who modified them.
 */
using System;
using BraraRa.Models.ChangeCoverage;

namespace BraraRa.Models.Requests
{
    public class SavePetCoverageRequest
    {
        public PetCoverageData PetCoverage { get; set; }
        public int PetIndex { get; set; }
        public Guid SessionId { get; set; }
        public string ModifiedBy { get; set; }
    }
}
