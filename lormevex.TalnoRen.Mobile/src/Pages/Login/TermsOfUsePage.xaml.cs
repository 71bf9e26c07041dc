/*
 * Login-flow page for the terms of use, whose content comes entirely from its build-time-compiled
 * XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;

using lormevex.TalnoRen.Domain;

namespace lormevex.TalnoRen.Mobile.Pages.Login
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TermsOfUsePage : BaseLoginPage
	{
		public TermsOfUsePage()
		{
			// Named XAML elements stay null until this call builds them.
			InitializeComponent();
		}
	}
}
