/*
 * Xamarin.Forms page whose layout is defined entirely in its paired XAML.
 */
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.Pages
{
    public partial class AddressReviewPage : ContentPage
    {
        public AddressReviewPage()
        {
            // Builds the XAML-declared controls; named elements are null before this runs.
            InitializeComponent();
        }
    }
}
