/*
 * Carries a pet picture as a string, along with a marketing consent flag and the consent text.
 */
namespace BraraRa.Models.Requests
{
    public class UpdatePetPicModel
    {
        public string PetId { get; set; }
        public string ImageBlob { get; set; }
        public string Username { get; set; }
        public bool MarketingApproval { get; set; }
        public string MarketingApprovalText { get; set; }
    }
}
