/*
 * Declares a ProgressBar subtype whose empty constructor keeps all base ProgressBar behaviour.
 */
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.CustomRenderers
{
    public class CustomProgressBar : ProgressBar
    {
        #region Constructor
        public CustomProgressBar()
        {
        }
        #endregion
    }
}
