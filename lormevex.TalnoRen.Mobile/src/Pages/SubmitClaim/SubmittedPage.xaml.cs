/*
 * Code-behind that binds the submitted page to the given view model and moves the swipe image
 * after every layout pass.
 */
using lormevex.TalnoRen.Mobile.ViewModels.SubmitClaim;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubmittedPage : ContentPage
    {
        public SubmittedPage(SubmittedViewModel vm)
        {
            InitializeComponent();
            BindingContext = vm;
        }
        
        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            base.LayoutChildren(x, y, width, height);

            // Applied after the base layout on every pass, this draws the image 3 units below its
            // laid-out spot; translation does not change the layout.
            SwipeImage.TranslationY = 3;
        }
    }
}
