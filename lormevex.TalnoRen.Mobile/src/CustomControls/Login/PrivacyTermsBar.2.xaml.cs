/*
 * Bar of links with three handlers. Two command handlers fetch the terms-of-use and privacy-policy
 * links from appDataSvc and open them in the system through Launcher.OpenAsync. The tap handler
 * asks navService to push the page registered as "utviewer".
 */
using lormevex.TalnoRen.Mobile.NavigationService;
using lormevex.TalnoRen.Mobile.Services;
using lormevex.TalnoRen.Mobile.Util;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrivacyTermsBar : ContentView
    {
        public PrivacyTermsBar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the navigation service that UnderwritingTrigger_Tapped uses.
        /// </summary>
        public PrivacyTermsBar(INavService navService)
        {
            InitializeComponent();
            this.navService = navService;
        }
        async void HandleTermsOfUseCmd(object obj)
        {
            await Launcher.OpenAsync(this.appDataSvc.GetTermsOfUseLink());
        }

        async void HandlePrivacyPolicyCmd(object obj)
        {
            await Launcher.OpenAsync(this.appDataSvc.GetPrivacyPolicyLink());
        }

        async void UnderwritingTrigger_Tapped(object sender, System.EventArgs e)
        {
            this.navService.PushPageAsynch("utviewer");
        }
    }
}
