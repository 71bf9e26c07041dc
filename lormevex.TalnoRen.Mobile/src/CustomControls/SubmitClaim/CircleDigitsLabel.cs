/*
 * A Label subclass that adds nothing beyond a plain Label.
 */
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.CustomControls.SubmitClaim
{
    public class CircleDigitsLabel : Label
    {
        public CircleDigitsLabel()
        {
        }
    }
}
