/*
 * Builds the application object by loading its XAML, and on request runs Initialize. Initialize
 * sets the main page and sends one analytics event describing the device. ThemeHandler looks up a
 * platform browser-theme service, applies web view colours, and logs any exception instead of
 * letting it escape.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Akavache;
using lormevex.TalnoRen.DataStore.EF.Repositories;
using lormevex.TalnoRen.DataStore.EF.Repositories.Interfaces;
using lormevex.TalnoRen.Domain.Localization;
using lormevex.TalnoRen.Domain.Resources;
using lormevex.TalnoRen.Mobile.Helpers;
using lormevex.TalnoRen.Mobile.Services;
using lormevex.TalnoRen.Mobile.Services.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;
using lormevex.TalnoRen.Service.Localization;
using lormevex.TalnoRen.Service.Managers;
using lormevex.TalnoRen.Service.Managers.Interfaces;
using lormevex.TalnoRen.Service.Repositories.Interfaces;
using lormevex.TalnoRen.Service.Security;
using lormevex.TalnoRen.Service.Security.Interfaces;
using ZalrivioPCL.Web.Access.Authentication;
using ZalrivioPCL.Web.Access.Authentication.Interfaces;
using Microsoft.AppCenter.Analytics;
using Plugin.DeviceInfo;
using Plugin.Permissions;
using Plugin.Settings;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile
{
    public partial class App : Application
    {
        public App(bool initialize)
        {
            InitializeComponent();
            // When initialize is false, MainPage stays unset until the caller invokes Initialize
            // itself.
            if (initialize)
            {
                Initialize();
            }
        }

        private void ThemeHandler()
        {
            try
            {
                var browserTheme = DependencyService.Get<IBrowserTheme>();
                // The null-conditional call skips theming on any platform that registers no
                // IBrowserTheme.
                browserTheme?.SetWebViewColors();
            }
            catch (Exception e)
            {
                Logger.LogError(e, "App", "Constructor");
            }
        }

        public Task Initialize()
        {
            MainPage = new lormevex.TalnoRen.Mobile.MainPage();

            // The event name joins the device model, platform and OS version, separated by " : ".
            Analytics.TrackEvent($"{DeviceInfo.Model} : {DeviceInfo.Platform} : {DeviceInfo.VersionNumber}");
            // All work is synchronous, so the returned task is already complete and awaiting it
            // never yields.
            return Task.CompletedTask;
        }
    }
}
