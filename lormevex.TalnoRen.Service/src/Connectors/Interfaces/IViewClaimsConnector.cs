/*
 * Declares the claim listing calls, pet summaries and claim summaries, each returned as a list of
 * DTOs built from a request model.
 */
using System.Collections.Generic;
using BraraRa.Models.DTO;
using BraraRa.Models.Requests;

namespace lormevex.TalnoRen.Service.Connectors.Interfaces
{
    public interface IViewClaimsConnector
    {
        List<PetSummaryDto> GetPets(GetPetsModel request);
        List<ClaimSummaryDto> GetListOfClaims(GetListOfClaimsModel request);
    }
}
