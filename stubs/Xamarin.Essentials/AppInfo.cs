// Stand-in for Xamarin.Essentials' AppInfo: the installed app's version. Here the app is the running
// Xamarin.Forms Application's assembly, so its version is that assembly's.
using System;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        public static Version Version => Application.Current?.GetType().Assembly.GetName().Version ?? new Version(0, 0);

        public static string BuildString => Version.Build.ToString();
    }
}
