// Stand-in for Xamarin.Essentials' MainThread: the host's main loop is Xamarin.Forms' (set by the phone stand-in).
using System;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class MainThread
    {
        public static void BeginInvokeOnMainThread(Action action) => Device.BeginInvokeOnMainThread(action);
    }
}
