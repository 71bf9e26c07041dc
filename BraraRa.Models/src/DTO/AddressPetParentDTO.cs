/*
 * Groups two AddressDto values, a rating zip code and two flags; the class enforces no link
 * between BillingAddressSame and the contents of BillingAddress.
 */
namespace BraraRa.Models.DTO
{
    public class AddressPetParentDto
    {
        public AddressDto PhysicalAddress { get; set; }
        public AddressDto BillingAddress { get; set; }
        public bool BillingAddressSame { get; set; }
        public string RatingZipCode { get; set; }
        public bool CanEndorsePolicy { get; set; }
    }
}
