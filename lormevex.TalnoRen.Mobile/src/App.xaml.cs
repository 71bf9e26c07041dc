/*
 * Sets up the Xamarin.Forms application and handles its lifecycle. The constructor registers
 * dependencies and mappings, resolves the login page from the service locator, starts that page's
 * version check in the background, and wraps the page in a styled navigation page. That navigation
 * page is handed to the navigation service and becomes the main page. Lifecycle hooks start App
 * Center analytics and crash reporting, mark the session sleeping and flush the local cache on
 * sleep, and clear that flag and defer to the session service on resume.
 */
using System;
using System.Threading.Tasks;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Mobile.NavigationService;
using lormevex.TalnoRen.Mobile.Services;
using lormevex.TalnoRen.Mobile.ViewModels.Login;
using lormevex.TalnoRen.Mobile.Startup;
using lormevex.TalnoRen.Mobile.Pages.Login;
using lormevex.TalnoRen.Service.Interfaces;

using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

using Xamarin.Forms;

using Akavache;

using CommonServiceLocator;
using Splat;
using ILogger = lormevex.TalnoRen.Service.Interfaces.ILogger;
using System.Reactive.Linq;
using Newtonsoft.Json;

namespace lormevex.TalnoRen.Mobile
{
    public partial class App : Application
    {
        public static PetParent PetParent;
        public App()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                var _logger = ServiceLocator.Current.GetInstance<ILogger>();
                _logger.LogError(ex, "App.xaml.cs", "App()");
            }

            // Must run before the ServiceLocator lookups below, which resolve the login page,
            // serializer settings and navigation service.
            BootStrap.RegisterAssemblies();

            AutoMapperConfig.RegisterMappings();

            var loginPage = ServiceLocator.Current.GetInstance<LoginPage>();
            var viewModel = loginPage.BindingContext;

            if (viewModel is LoginViewModel vm)
            {
                // Runs off the UI thread: the view model is initialized first, then the task
                // yields CheckVersion(true)'s result and is stored on the view model.
                vm.CheckVersionTask = Task.Run(async () =>
                {
                    await vm.InitializeViewModel();
                    return vm.CheckVersion(true);
                });
                vm.ShouldShowFingerprintPrompt = true;
            }

            var navigationPage = new Xamarin.Forms.NavigationPage(loginPage)
            {
                BarBackgroundColor = Color.FromHex("#79088B"),
                BarTextColor = Color.White
            };

            // Set before any cache use so Akavache keys its storage to this name.
            BlobCache.ApplicationName = "TalnoRen";

            // Gives Akavache, which reads Splat's locator, the same serializer settings as the
            // rest of the app.
            Locator.CurrentMutable.RegisterConstant(
                ServiceLocator.Current.GetInstance<JsonSerializerSettings>(),
                typeof(JsonSerializerSettings));

            ServiceLocator.Current.GetInstance<INavService>().Initialize(navigationPage);

            MainPage = navigationPage;
        }

        protected override void OnStart()
        {
          AppCenter.Start(Constants.AnalyticsStartIds, typeof(Analytics), typeof(Crashes));
        }

        protected override void OnSleep()
        {
          SessionService.Instance.IsSleeping = true;
          // Blocks until pending cache writes are persisted before suspension.
          BlobCache.LocalMachine.Flush().Wait();
        }

        /// <summary>
        /// Being async void, nothing awaits this method, so failures are caught and logged here.
        /// </summary>
        protected override async void OnResume()
        {
          try
          {
            SessionService.Instance.IsSleeping = false;
            await SessionService.Instance.HandleAppResume();
          }
          catch (Exception ex)
          {
            var _logger = ServiceLocator.Current.GetInstance<ILogger>();
            _logger.LogError(ex, "App.xaml.cs", "OnResume");
          }
        }
    }
}
