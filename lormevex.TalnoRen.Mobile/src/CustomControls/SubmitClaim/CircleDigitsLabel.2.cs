/*
 * Declares a Label subtype whose constructor adds nothing beyond the base Label.
 */
namespace lormevex.TalnoRen.Mobile.CustomControls.SubmitClaim
{
    using Xamarin.Forms;
    public class CircleDigitsLabel : Label
    {
        #region Constructor
        public CircleDigitsLabel()
        {
        }
        #endregion
    }
}
