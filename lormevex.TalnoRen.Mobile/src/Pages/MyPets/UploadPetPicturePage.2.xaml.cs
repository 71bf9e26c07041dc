/*
 * Content page whose constructor only loads its compiled XAML, leaving BindingContext to whoever
 * shows the page.
 */
using lormevex.TalnoRen.Mobile.CustomRenderers;
using lormevex.TalnoRen.Mobile.Resources.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.MyPets
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UploadPetPicturePage : ContentPage
    {
        public UploadPetPicturePage()
        {
            InitializeComponent();
        }
    }
}
