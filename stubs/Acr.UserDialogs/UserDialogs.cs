// Stand-in for Acr.UserDialogs' UserDialogs: holds the one IUserDialogs of the app, which the host (the phone
// stand-in) sets before the app starts.
using System;

namespace Acr.UserDialogs
{
    public static class UserDialogs
    {
        static IUserDialogs instance;

        public static IUserDialogs Instance
        {
            get => instance ?? throw new InvalidOperationException("UserDialogs.Instance is not set: the host must set it before the app starts.");
            set => instance = value;
        }
    }
}
