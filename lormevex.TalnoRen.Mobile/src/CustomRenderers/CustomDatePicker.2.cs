/*
 * Declares a DatePicker subtype whose empty constructor keeps all base DatePicker behaviour.
 */
namespace lormevex.TalnoRen.Mobile.CustomRenderers
{
    using Xamarin.Forms;

    public class CustomDatePicker : DatePicker
    {
        #region Constructor
        public CustomDatePicker()
        {
        }
        #endregion
    }
}
