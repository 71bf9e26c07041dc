/*
 * Code-behind for the change-password page, which can be built bare or with a
 * ChangePasswordViewModel as its binding context.
 */
using lormevex.TalnoRen.Mobile.Resources.Strings;
using lormevex.TalnoRen.Mobile.ViewModels.MyAccount;
using lormevex.TalnoRen.Service.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages
{
	public partial class ChangePasswordPage : ContentPage
	{
		public ChangePasswordPage()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Chaining to this() guarantees InitializeComponent runs before the binding context is
        /// set.
        /// </summary>
        public ChangePasswordPage(ChangePasswordViewModel vm) : this()
        {
            BindingContext = vm;
        }
    }
}
