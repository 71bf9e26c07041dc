/*
 * Declares an Entry subtype whose empty constructor keeps all base Entry behaviour.
 */
namespace lormevex.TalnoRen.Mobile.CustomRenderers
{
    using Xamarin.Forms;

    public class CustomEntry : Entry
    {
        #region Constructor
        public CustomEntry()
        {
        }
        #endregion
    }
}
