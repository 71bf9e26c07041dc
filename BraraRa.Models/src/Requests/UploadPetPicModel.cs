/*
 * Has the same members as UpdatePetPicModel, except that the user name property is spelled
 * UserName.
 */
namespace BraraRa.Models.Requests
{
    public class UploadPetPicModel
    {
        public string PetId { get; set; }
        public string ImageBlob { get; set; }
        public string UserName { get; set; }
        public bool MarketingApproval { get; set; }
        public string MarketingApprovalText { get; set; }
    }
}
