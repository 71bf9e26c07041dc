/*
 * Extends Button with a write-only IsPaddingRequired flag that only stores its value in a private
 * field.
 */
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.CustomRenderers
{
    public class NoPaddingButton : Button
    {
        private bool _isPaddingRequired;

        #region Constructor
        public NoPaddingButton()
        {
        }
        #endregion
        public bool IsPaddingRequired { set => this._isPaddingRequired = value; }
    }
}
