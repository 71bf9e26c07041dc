/*
 * Shows whether local device authentication is used for sign-in and lets the user change it.
 * InitializeViewModel fills the label from the platform IAuthenticationHelperService obtained
 * through DependencyService, builds the description around that label, and loads the stored toggle
 * from secured storage. Flipping the toggle alone does not persist anything; SetUseFingerPrint
 * writes the current IsAuthenticationToggled value back to storage.
 */
using lormevex.TalnoRen.Mobile.ViewModels;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Security;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.MyAccount
{
    public class SettingsViewModel : BaseViewModel
    {
        #region Fields

        public string _authenticationMethod;
        public string _authenticationMethodDesc;
        private readonly ISecuredStorage _securedStorage;
        private bool _isAuthenticationToggled;
        #endregion

        #region Constructor

        public SettingsViewModel(ISecuredStorage securedStorage)
        {
            _securedStorage = securedStorage;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs to completion synchronously because nothing in it is awaited.
        /// </summary>
        public async Task InitializeViewModel()
        {
            AuthenticationMethod = DependencyService.Get<IAuthenticationHelperService>().GetLoacalAuthLabelText();
            // A label of "Fingerprint" produces "When you sign in to your account using
            // Fingerprint, you don’t need to tell us your password each time you log in."
            AuthenticationMethodDesc = $"When you sign in to your account using {AuthenticationMethod}, you don’t need to tell us your password each time you log in.";
            IsAuthenticationToggled = _securedStorage.GetUseFingerprint();
        }

        #endregion

        #region Properties

        public string AuthenticationMethod
        {
            get { return _authenticationMethod; }
            set
            {
                Set(() => AuthenticationMethod, ref _authenticationMethod, value);
            }
        }

        public string AuthenticationMethodDesc
        {
            get { return _authenticationMethodDesc; }
            set
            {
                Set(() => AuthenticationMethodDesc, ref _authenticationMethodDesc, value);
            }
        }

        public bool IsAuthenticationToggled
        {
            get { return _isAuthenticationToggled; }
            // Only updates the bound value; SetUseFingerPrint has to be called to save it.
            set { Set(() => IsAuthenticationToggled, ref _isAuthenticationToggled, value); }
        }
        #endregion

        public void SetUseFingerPrint()
        {
            _securedStorage.SetUseFingerprint(IsAuthenticationToggled);
        }
    }
}
