/*
 * Xamarin.Forms content page whose layout comes from XAML compiled at build time.
 */
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.NewPet
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewPetAckPage : ContentPage
    {
        public NewPetAckPage()
		{
            // Builds the XAML-declared controls; they are unavailable before this call.
            InitializeComponent ();
		}    
    }
}
