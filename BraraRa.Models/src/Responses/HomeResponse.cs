/*
 * Gathers the latest policy, a canceled flag, pets split into active and inactive lists, and pet
 * details.
 */
using BraraRa.Models.DTO;
using BraraRa.Models.Lib;
using System.Collections.Generic;

namespace BraraRa.Models.Responses
{
    public class HomeResponse
    {
        public PolicyInfoDto LatestPolicy { get; set; }
        public bool CanceledPolicy { get; set; }
        public List<PetSummaryDto> ActivePets { get; set; }
        public List<PetSummaryDto> InActivePets { get; set; }

        public List<PetDetails> PetDetails { get; set; }
    }
}
