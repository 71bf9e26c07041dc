/*
 * Editor subclass whose only constructor calls the base and adds nothing.
 */
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.CustomRenderers
{
    public class NoBorderEditor : Editor
    {
        public NoBorderEditor() : base() { }
    }

}
