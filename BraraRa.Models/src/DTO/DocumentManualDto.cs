/*
 * Has the same two-string shape as DocumentAutoDto; the two types differ only by name.
 */
namespace BraraRa.Models.DTO
{
    public class DocumentManualDto
    {
        public string DocumentFile { get; set; }
        public string DocumentName { get; set; }

    }
}
