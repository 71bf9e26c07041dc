using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimStatusPage : ContentPage
    {
        /// <summary>
        /// InitializeComponent loads the compiled XAML layout; named elements are unset before it
        /// runs.
        /// </summary>
        public ClaimStatusPage() => InitializeComponent();
    }
}
