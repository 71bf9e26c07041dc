/*
 * Builds a list-row template that wraps each bound item in a ClaimItemView hosted by a ViewCell.
 */
using lormevex.TalnoRen.Mobile.CustomControls.ClaimStatus;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.PetDetails
{
    public partial class PetDetailPage : ContentPage
    {
        private static DataTemplate ClaimItemTemplate => new DataTemplate(() =>
        {
            var claimItemView = new ClaimItemView();
            // A Binding with no path hands the row's item itself to the view as its
            // BindingContext.
            claimItemView.SetBinding(BindingContextProperty, new Binding());
            return new ViewCell { View = claimItemView };
        });
    }
}
