/*
 * Code-behind for a XAML-compiled StackLayout whose constructor only builds its layout through
 * InitializeComponent.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.Standard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CoverageItem : StackLayout
    {
        public CoverageItem()
        {
            InitializeComponent();
        }
    }
}
