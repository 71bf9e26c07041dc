/*
 * Extends ContentPage with a back-button override flag and a back-button command; both properties
 * are write-only and only store their value in a private field.
 */
namespace lormevex.TalnoRen.Mobile.CustomRenderers
{
    using Xamarin.Forms;
    public class CustomContentPage : ContentPage
    {
        private bool _enableBackButtonOverride;
        private Command _backButtonCommand;

        public bool EnableBackButtonOverride { set => this._enableBackButtonOverride = value; }
        public Command BackButtonCommand { set => this._backButtonCommand = value; }
        #region Constructor
        public CustomContentPage()
        {
        }
        #endregion
    }
}
