/*
 * Declares pet detail reads, pet picture upload and listing by username, and message counts for a
 * pet.
 */
using BraraRa.Models.Lib;
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using System;
using System.Collections.Generic;

namespace lormevex.TalnoRen.Service.Connectors.Interfaces
{
    public interface IPetDetailsConnector
    {
        PetDetailsResponse GetPetDetails(GetPetDetailsModel model);
        ApiResponse UploadPetPic(UploadPetPicModel requestModel);
        List<PetDetails> GetPetPictures(string userName);
        /// <summary>
        /// Counts come back as ints keyed by Guid.
        /// </summary>
        Dictionary<Guid, int> GetMessageCountsForPet(Guid petId);
    }
}
