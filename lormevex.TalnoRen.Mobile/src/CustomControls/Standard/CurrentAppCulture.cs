using System.Globalization;

namespace lormevex.TalnoRen.Mobile.CustomControls.Standard
{
    /// <summary>
    /// The culture the app's texts are shown in, for bindings that follow its reading direction.
    /// </summary>
    public class CurrentAppCulture
    {
        public static CurrentAppCulture Instance { get; } = new CurrentAppCulture();

        public CultureInfo CurrentCulture => CultureInfo.CurrentUICulture;
    }
}
