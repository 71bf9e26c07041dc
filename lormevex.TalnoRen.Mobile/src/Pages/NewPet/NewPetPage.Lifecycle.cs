/*
 * Part of the new pet page that hooks up the validation message template and fades the title
 * image, title text and image grid in, one after another, whenever the page appears.
 */
using System;
using lormevex.TalnoRen.Mobile.CustomRenderers;
using lormevex.TalnoRen.Mobile.ViewModels.NewPetAdd;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.Pages.NewPet
{
    public partial class NewPetPage : ContentPage
    {
        public NewPetPage()
        {
            InitializeComponent();
            ErrorMessagesRepeater.ItemTemplate = ValidationMessageTemplate;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Each FadeTo is awaited, so the next element starts fading only once the previous one
            // reaches full opacity.
            await TitleImage.FadeTo(1, easing: Easing.Linear);
            await TitleTextLabel.FadeTo(1, easing: Easing.Linear);
            await ImageGrid.FadeTo(1, easing: Easing.Linear);
        }
    }
}
