/*
 * Declares a ScrollView subtype whose empty constructor keeps all base ScrollView behaviour.
 */
namespace lormevex.TalnoRen.Mobile.CustomRenderers
{
    using Xamarin.Forms;
    public class NoBounceScrollView : ScrollView
    {
        #region Constructor
        public NoBounceScrollView()
        {
        }
        #endregion
    }
}
