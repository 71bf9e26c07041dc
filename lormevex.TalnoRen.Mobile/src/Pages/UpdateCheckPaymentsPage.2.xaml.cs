/*
 * Code-behind for the check payments update page, which can be built bare or bound to an
 * UpdateCheckPaymentsViewModel.
 */
using lormevex.TalnoRen.Mobile.Resources.Strings;
using lormevex.TalnoRen.Mobile.ViewModels.Payments;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages
{
    public partial class UpdateCheckPaymentsPage : ContentPage
    {
        public UpdateCheckPaymentsPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chaining to this() creates the XAML controls before BindingContext is assigned.
        /// </summary>
        public UpdateCheckPaymentsPage(UpdateCheckPaymentsViewModel vm) : this()
        {
            BindingContext = vm;
        }
    }
}
