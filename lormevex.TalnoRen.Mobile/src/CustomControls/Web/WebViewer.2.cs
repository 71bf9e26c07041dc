/*
 * Gives the web view settable delegates for refreshing and for going back or forward, each
 * direction paired with an availability check.
 */
using System;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.CustomControls.Web
{
    public partial class WebViewer : WebView
    {
        public Action RefreshCommand { set; get; }
        public Action GoBackCommand { set; get; }
        /// <summary>
        /// Null until a handler is assigned.
        /// </summary>
        public Func<bool> CanGoBackFunction { set; get; }

        public Action GoForwardCommand { set; get; }
        public Func<bool> CanGoForwardFunction { set; get; }
    }
}
