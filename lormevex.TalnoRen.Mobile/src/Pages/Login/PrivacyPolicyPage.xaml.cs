/*
 * XAML code-behind whose constructor only loads its markup, compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.Login
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PrivacyPolicyPage
	{
		public PrivacyPolicyPage()
		{
			InitializeComponent();
		}
	}
}
