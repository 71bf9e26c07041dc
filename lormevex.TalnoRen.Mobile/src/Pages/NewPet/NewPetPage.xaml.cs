/*
 * Supplies the new-pet page with a template that turns each validation item into a cell holding a
 * ValidationMessage control.
 */
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.CustomControls.Standard;
using GalaSoft.MvvmLight.Ioc;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.NewPet
{
    public partial class NewPetPage : ContentPage
    {
        /// <summary>
        /// Each read builds a fresh DataTemplate.
        /// </summary>
        private static DataTemplate ValidationMessageTemplate
        {
            get
            {
                return new DataTemplate(() =>
                {
                    var message = new ValidationMessage
                    {
                        Margin = new Thickness(0, 0, 0, 15)
                    };
                    // The "." path binds the error text to the item itself, not to one of its
                    // properties.
                    message.SetBinding(ValidationMessage.ErrorTextProperty, ".");
                    // The control is wrapped in a ViewCell so the template produces a cell.
                    return new ViewCell { View = message };
                });
            }
        }
    }
}
