/*
 * Reads and updates pet details under the "PetDetails" controller name. Each method hands an
 * action name and its single argument to the inherited Post and returns the result in the type
 * given as Post's first type argument.
 */
using System;
using System.Collections.Generic;
using BraraRa.Models.DTO;
using BraraRa.Models.Lib;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;

namespace lormevex.TalnoRen.Service.Connectors
{
  public class PetDetailsConnector : ApiConnectionBase, IPetDetailsConnector
  {
    protected override string ControllerName => "PetDetails";

    public PetDetailsConnector(IZalrivioSerializerForRestSharp serializer) : base(serializer)
    {
    }

    public PetDetailsResponse GetPetDetails(GetPetDetailsModel model)
    {
      return this.Post<PetDetailsResponse, GetPetDetailsModel>("GetPetDetails", model);
    }

    public ApiResponse UploadPetPic(UploadPetPicModel requestModel)
    {
      return this.Post<ApiResponse, UploadPetPicModel>("UploadPetPic", requestModel);
    }

    /// <summary>
    /// The user name string is the whole request body, and the result is read as a List of
    /// PetDetails.
    /// </summary>
    public List<PetDetails> GetPetPictures(string userName)
    {
      return this.Post<List<PetDetails>, string>("GetPetPictures", userName);
    }

    /// <summary>
    /// The result is read as a Dictionary from Guid to int, with only the pet's Guid sent.
    /// </summary>
    public Dictionary<Guid, int> GetMessageCountsForPet(Guid petId)
    {
      return Post<Dictionary<Guid, int>, Guid>("GetMessageCountsForPet", petId);
    }
  }
}
