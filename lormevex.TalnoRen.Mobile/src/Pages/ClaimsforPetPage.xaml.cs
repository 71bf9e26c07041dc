/*
 * A Xamarin.Forms page whose content comes entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace lormevex.TalnoRen.Mobile.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ClaimsforPetPage : ContentPage
	{
		public ClaimsforPetPage ()
		{
			// Builds the XAML-defined content; without this call the page stays empty.
			InitializeComponent ();
		}
	}
}
