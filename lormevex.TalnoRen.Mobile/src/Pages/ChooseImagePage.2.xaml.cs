/*
 * Code-behind for an image-choosing page built on CustomContentPage, with its XAML compiled at
 * build time.
 */
using lormevex.TalnoRen.Mobile.CustomRenderers;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChooseImagePage : CustomContentPage
    {
        public ChooseImagePage()
        {
            InitializeComponent();
        }
    }
}
