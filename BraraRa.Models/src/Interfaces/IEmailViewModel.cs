/*
 * Email view models expose a link URL and a contact number.
 */
namespace BraraRa.Models.Interfaces
{
    public interface IEmailViewModel
    {
        string UrlLink { get; set; }

        string ContactNumber { get; set; }
}
}
