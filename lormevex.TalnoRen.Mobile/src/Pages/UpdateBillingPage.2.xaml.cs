/*
 * Code-behind for the billing update page, which can be built bare or with an
 * UpdateBillingViewModel as its binding context.
 */
using lormevex.TalnoRen.Mobile.Resources.Strings;
using lormevex.TalnoRen.Mobile.ViewModels.Payments;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages
{
    public partial class UpdateBillingPage : ContentPage
    {
        public UpdateBillingPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// this() runs InitializeComponent before the binding is set.
        /// </summary>
        public UpdateBillingPage(UpdateBillingViewModel vm) : this()
        {
            BindingContext = vm;
        }
    }
}
