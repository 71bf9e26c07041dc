using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace lormevex.TalnoRen.Mobile.CustomControls.Web
{
    public partial class WebViewer : WebView
    {

        #region BindableProperties

        /// <summary>
        /// These hooks are set-only. Each delegate is kept in a bindable property, so it can be
        /// supplied by binding and read back through GetValue.
        /// </summary>
        public Action RefreshCommand
        {
            set { SetValue(RefreshCommandProperty, value); }
        }

        public Action GoBackCommand
        {
            set { SetValue(GoBackCommandProperty, value); }
        }

        public Func<bool> CanGoBackFunction
        {
            set { SetValue(CanGoBackFunctionProperty, value); }
        }

        public Action GoForwardCommand
        {
            set { SetValue(GoForwardCommandProperty, value); }
        }

        public Func<bool> CanGoForwardFunction
        {
            set { SetValue(CanGoForwardFunctionProperty, value); }
        }

        #endregion
    }
}
