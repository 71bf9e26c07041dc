/*
 * Code-behind for a compiled-XAML Xamarin.Forms page whose constructor just builds its markup.
 */
using lormevex.TalnoRen.Mobile.CustomControls.Misc;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ChangeAddressPage : ContentPage
	{
		public ChangeAddressPage()
		{
			// Named XAML elements stay null until this runs.
			InitializeComponent();
		}
	}
}
