/*
 * Pairs an owner record with a list of pet records.
 */
using BraraRa.Models.DTO;
using System.Collections.Generic;

namespace BraraRa.Models.Responses
{
    public class GetPawSupportDataResponse
    {
        public IList<PawSupportPetDto> Pets { get; set; }

        public PawSupportOwnerDto Owner { get; set; }
    }
}
