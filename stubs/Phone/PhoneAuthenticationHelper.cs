// Part of the phone stand-in: the platform's IAuthenticationHelperService (004): this Android phone unlocks with a
// fingerprint, named and drawn with the app's own string and icon.
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Service.Interfaces;

namespace PhoneStandIn
{
    sealed class PhoneAuthenticationHelper : IAuthenticationHelperService
    {
        public string GetLoacalAuthLabelText() => Strings.Fingerprint;

        public string GetLocalAuthIconId() => IcoMoon.IMFingerprint;
    }
}
