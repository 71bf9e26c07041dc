namespace BraraRa.Models.DTO
{
    /// <summary>
    /// One postal address; State is a key of the states list.
    /// </summary>
    public class AddressDto
    {
        public string Street { get; set; }
        public string Suite { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
    }
}
