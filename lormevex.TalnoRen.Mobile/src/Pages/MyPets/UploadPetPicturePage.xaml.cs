/*
 * Code-behind for a Xamarin.Forms page whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace lormevex.TalnoRen.Mobile.Pages.MyPets
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UploadPetPicturePage : ContentPage
    {
        public UploadPetPicturePage()
        {
            // Builds the XAML layout; it must run before the page's controls are used.
            InitializeComponent();
        }
    }
}
