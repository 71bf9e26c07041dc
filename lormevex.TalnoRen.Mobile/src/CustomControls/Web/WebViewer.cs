/*
 * Exposes the WebView's navigation actions as delegate-typed bindable properties, so a page can
 * bind to them or supply its own handlers. Until a value is set, each property's default is
 * created for the instance from the view itself: Reload, GoBack and GoForward as method delegates,
 * and CanGoBack and CanGoForward wrapped in lambdas. The setters below write through SetValue into
 * these properties.
 */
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
        /// The default creator is handed the WebViewer it serves, so each view's default Reload
        /// delegate acts on that same view rather than on one shared instance.
        /// </summary>
        public static readonly BindableProperty RefreshCommandProperty =
            BindableProperty.Create(nameof(RefreshCommand), typeof(Action), typeof(WebViewer),
                defaultValueCreator: bindable => (Action)((WebViewer)bindable).Reload);

        public static readonly BindableProperty GoBackCommandProperty =
            BindableProperty.Create(nameof(GoBackCommand), typeof(Action), typeof(WebViewer),
                defaultValueCreator: bindable => (Action)((WebViewer)bindable).GoBack);

        /// <summary>
        /// The lambda reads CanGoBack each time it is called, so it reports the current history,
        /// not the value at the moment the default was created.
        /// </summary>
        public static readonly BindableProperty CanGoBackFunctionProperty =
            BindableProperty.Create(nameof(CanGoBackFunction), typeof(Func<bool>), typeof(WebViewer),
                defaultValueCreator: bindable => (Func<bool>)(() => ((WebViewer)bindable).CanGoBack));

        public static readonly BindableProperty GoForwardCommandProperty =
            BindableProperty.Create(nameof(GoForwardCommand), typeof(Action), typeof(WebViewer),
                defaultValueCreator: bindable => (Action)((WebViewer)bindable).GoForward);

        public static readonly BindableProperty CanGoForwardFunctionProperty =
            BindableProperty.Create(nameof(CanGoForwardFunction), typeof(Func<bool>), typeof(WebViewer),
                defaultValueCreator: bindable => (Func<bool>)(() => ((WebViewer)bindable).CanGoForward));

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
