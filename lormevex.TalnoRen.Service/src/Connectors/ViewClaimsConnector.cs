/*
 * Lists a user's pets and their claims under the "ViewClaims" controller name. It posts a
 * GetPetsModel or a GetListOfClaimsModel and reads the results as lists of PetSummaryDto and
 * ClaimSummaryDto.
 */
using System.Collections.Generic;
using BraraRa.Models.DTO;
using BraraRa.Models.Requests;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;

namespace lormevex.TalnoRen.Service.Connectors
{
  public class ViewClaimsConnector : ApiConnectionBase, IViewClaimsConnector
  {
    protected override string ControllerName => "ViewClaims";

    public ViewClaimsConnector(IZalrivioSerializerForRestSharp serializer) : base(serializer)
    {
    }

    public List<PetSummaryDto> GetPets(GetPetsModel request)
    {
      return Post<List<PetSummaryDto>, GetPetsModel>("GetPets", request);
    }

    public List<ClaimSummaryDto> GetListOfClaims(GetListOfClaimsModel request)
    {
      return this.Post<List<ClaimSummaryDto>, GetListOfClaimsModel>("GetListOfClaims", request);
    }
  }
}
