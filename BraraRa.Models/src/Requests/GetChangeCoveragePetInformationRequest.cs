/*
 * Identifies a session, a pet index and an AddPet flag for loading pet information.
 */
using System;

namespace BraraRa.Models.Requests
{
    public class GetChangeCoveragePetInformationRequest
    {
        public Guid SessionId { get; set; }
        public int PetIndex { get; set; }
        public bool AddPet { get; set; }
    }
}
