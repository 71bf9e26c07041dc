/*
 * Pairs a file name with the file's raw bytes for download.
 */
namespace BraraRa.Models.Responses
{
    public class DownloadDocResponse
    {
        public string FileName { get; set; }
        public byte[] FileBytes { get; set; }
    }
}
