/*
 * A XAML-defined page, compiled ahead of runtime, whose behaviour comes from its custom content
 * page base.
 */
using lormevex.TalnoRen.Mobile.CustomControls.ImageZoom;
using lormevex.TalnoRen.Mobile.CustomRenderers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChooseImagePage : CustomContentPage
    {
        public ChooseImagePage()
        {
            // Builds the markup's UI; named elements stay unset until this runs.
            InitializeComponent();
        }
    }
}
