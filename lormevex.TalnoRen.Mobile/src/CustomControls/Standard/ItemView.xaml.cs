/*
 * Code-behind for a StackLayout control whose constructor only loads its compiled XAML, so it
 * keeps any inherited binding context.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.Standard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ItemView : StackLayout
    {
        public ItemView()
        {
            InitializeComponent();
        }
    }
}
