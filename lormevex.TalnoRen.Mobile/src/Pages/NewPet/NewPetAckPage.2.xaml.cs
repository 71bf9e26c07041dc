/*
 * Code-behind with no logic of its own; the constructor only loads the compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.NewPet
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewPetAckPage : ContentPage
    {
        public NewPetAckPage()
        {
            InitializeComponent();
        }
    }
}
