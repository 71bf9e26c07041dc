/*
 * Models a request to upload a cleaned image and its thumbnail, with their names, a score and a
 * count of capture attempts; every property has only a setter, and each setter's body is empty, so
 * assigned values are not kept or readable.
 */
namespace lormevex.TalnoRen.Domain.Models
{
    public class UploadCleanedFileRequest
    {
        public byte[] ThumbnailData
        {
            set
            {
            }
        }

        public byte[] ImageData
        {
            set
            {
            }
        }

        public string ThumbnailName
        {
            set
            {
            }
        }

        public string ImageName
        {
            set
            {
            }
        }

        public int AbbyyOcrScore
        {
            set
            {
            }
        }

        public int MobileCaptureAttempts
        {
            set
            {
            }
        }
    }
}
