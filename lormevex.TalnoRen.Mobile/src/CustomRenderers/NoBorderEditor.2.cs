/*
 * Declares an Editor subtype whose empty constructor keeps all base Editor behaviour.
 */
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.CustomRenderers
{
    public class NoBorderEditor : Editor
    {
        #region Constructor
        public NoBorderEditor()
        {
        }
        #endregion
    }
}
