/*
 * An image with heading, sub text and add text strings for one review entry, with no logic.
 */
using Xamarin.Forms;

namespace lormevex.TalnoRen.Domain.Models
{
    public class ReviewDiagnosisModel
    {
        public ImageSource ImageSource { get; set; }
        public string Heading { get; set; }
        public string SubText { get; set; }
        public string AddText { get; set; }
    }
}
