/*
 * Builds the new-pet camera screen from compiled XAML and binds it to the view model passed in.
 */
using lormevex.TalnoRen.Mobile.ViewModels.NewPetAdd;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.NewPet
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NewPetCameraPage : ContentPage
	{
		public NewPetCameraPage(NewPetCameraViewModel vm)
		{
			InitializeComponent();
			this.BindingContext = vm;
			// Keeps iOS content clear of the notch and home indicator; other platforms ignore this
			// setting.
			Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(this.On<iOS>(), true);
		}
	}
}
