/*
 * Content page that loads its compiled XAML markup when constructed; any binding context has to be
 * supplied outside this constructor.
 */
using lormevex.TalnoRen.Domain.Entities.Api;
using lormevex.TalnoRen.Mobile.CustomRenderers;
using lormevex.TalnoRen.Mobile.Resources.Services;
using lormevex.TalnoRen.Mobile.ViewModels.MyPets;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.MyPets
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyPetsSummaryPage : ContentPage
    {
        public MyPetsSummaryPage(MyPetsSummaryViewModel vm) : base()
        {
            InitializeComponent();            
        }
    }
}
