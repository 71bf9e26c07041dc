using System;
using System.Windows.Input;
using CommonServiceLocator;
using lormevex.TalnoRen.Mobile.NavigationService;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BackToLogin : ContentView
    {
        public BackToLogin()
        {
            InitializeComponent();
        }

        public ICommand BackToLoginCmd => new Command(HandleBackToLoginCmd);

        /// <summary>
        /// Goes back to the root of the navigation stack, the login page, dropping the pages above it.
        /// </summary>
        async void HandleBackToLoginCmd(object obj)
        {
            await ServiceLocator.Current.GetInstance<INavService>().GotoRootAsync();
        }
    }
}
