/*
 * Contract for something that exposes a read-only path to a PDF.
 */
namespace lormevex.TalnoRen.Mobile
{
    public interface IPdfViewer
    {
        string PdfPath { get; }
    }
}
