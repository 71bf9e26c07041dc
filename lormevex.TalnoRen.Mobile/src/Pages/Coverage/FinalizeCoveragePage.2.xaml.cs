/*
 * Builds the page and gives its repeater an item template that shows each item in a new
 * PetInsuranceDetailsView inside a ViewCell.
 */
using lormevex.TalnoRen.Mobile.CustomControls.Coverage;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.Pages.Coverage
{
    public partial class FinalizeCoveragePage : ContentPage
    {
        public FinalizeCoveragePage()
        {
            InitializeComponent();

            // Set after InitializeComponent, which assigns the repeater field from the XAML.
            MyPetCoverageProgressRepeater.ItemTemplate = new DataTemplate(() =>
            {
                PetInsuranceDetailsView petInsuranceDetailsView = new PetInsuranceDetailsView();
                ViewCell viewCell = new ViewCell { View = petInsuranceDetailsView };

                return viewCell;
            });
        }
    }
}
