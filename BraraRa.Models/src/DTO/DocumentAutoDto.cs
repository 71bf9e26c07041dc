/*
 * Pairs two strings, a document file value and a document name, with no logic.
 */
namespace BraraRa.Models.DTO
{
    public class DocumentAutoDto
    {
        public string DocumentFile { get; set; }
        public string DocumentName { get; set; }

    }
}
