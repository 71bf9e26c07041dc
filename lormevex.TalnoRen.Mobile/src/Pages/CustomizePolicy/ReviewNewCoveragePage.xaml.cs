/*
 * Sets up the page and gives its pet repeater an item template that wraps each item in a
 * ScrollingPets control inside a ViewCell. The control's selection flag and pet id bind to its
 * item, while its select command binds to a command on the page's BindingContext.
 */
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Mobile.CustomControls.ReviewCoverage;
using lormevex.TalnoRen.Mobile.CustomControls.Standard;
using lormevex.TalnoRen.Mobile.Extensions;
using lormevex.TalnoRen.Mobile.Converters;
using BraraRa.Models;
using Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using lormevex.TalnoRen.Service.Security;

namespace lormevex.TalnoRen.Mobile.Pages.CustomizePolicy
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReviewNewCoveragePage : ContentPage
    {
        public ReviewNewCoveragePage()
        {
            // Runs first so the XAML-created fields used below are set.
            InitializeComponent();

            MyPetRepeaterCell.ItemTemplate = new DataTemplate(() =>
            {
                var repeaterModel = new ScrollingPets();

                repeaterModel.SetBinding(
                    ScrollingPets.PetSelectCommandProperty,
                    new Binding() { Source = this.reviewnewcoveragepage, Path = "BindingContext.PetSelectedCommand" });

                // TwoWay lets a selection made in the control write back to the item's IsSelected.
                repeaterModel.SetBinding(
                    ScrollingPets.IsSelectedProperty,
                    new Binding { Path = "IsSelected", Mode = BindingMode.TwoWay });

                repeaterModel.SetBinding(ScrollingPets.PetIdProperty,
                    new Binding { Path = "Id" });

                return new ViewCell
                {
                    View = repeaterModel
                };
            });
        }
    }
}
