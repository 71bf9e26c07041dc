/*
 * Fixes values used with claim documents: a default PDF name, three thumbnail sizes, and a
 * two-letter barcode header.
 */
namespace BraraRa.Models.SubmitAClaim
{
    public class Constants
    {
        public const string OriginalDocumentName = "originaldocument.pdf";

        /// <summary>
        /// Each size is taller than it is wide: 49x61, 183x246 and 600x810.
        /// </summary>
        public const int ThumbnailHeight = 61;
        public const int ThumbnailWidth = 49;
        public const int MediumThumbnailWidth = 183;
        public const int MediumThumbnailHeight = 246;
        public const int LargeThumbnailWidth = 600;
        public const int LargeThumbnailHeight = 810;

        public const string ClaimFormBarcodeHeader = "CF";
    }
}
