namespace BraraRa.Models.DTO
{
    /// <summary>
    /// The pet parent as sent to PawSupport, with every field as a string like PawSupportPetDto.
    /// </summary>
    public class PawSupportOwnerDto
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
    }
}
