/*
 * Holds an account name and one postal address as plain settable strings, with no validation or
 * logic.
 */
namespace BraraRa.Models.DTO
{
    public class AccountDto
    {
        public string Name { get; set; }
        public string Address1_Line1 { get; set; }
        public string Address1_StateOrProvince { get; set; }
        public string Address1_PostalCode { get; set; }
        public string Address1_City { get; set; }
    }
}
