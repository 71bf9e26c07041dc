/*
 * Code-behind that builds the camera page from its compiled XAML and binds it to the caller's view
 * model.
 */
using lormevex.TalnoRen.Mobile.ViewModels.NewPetAdd;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.NewPet
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewPetCameraPage : ContentPage
    {
        public NewPetCameraPage(NewPetCameraViewModel vm)
        {
            InitializeComponent();
            // Set after InitializeComponent so the XAML bindings resolve against this view model.
            BindingContext = vm;
        }
    }
}
