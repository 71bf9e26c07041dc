// Part of the phone stand-in: plays the platform's web view renderer. A WebView on the shown page loads its source once
// per source set: the renderer reports it as navigating to the source and, unless that is cancelled, as navigated (the
// page content itself is not drawn off a phone, and no link in it is followed, so there is no back or forward history).
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace PhoneStandIn
{
    static class WebRenderer
    {
        static readonly ConditionalWeakTable<WebView, WebViewSource> loaded = new ConditionalWeakTable<WebView, WebViewSource>();

        public static void Load(Element element)
        {
            if (element is WebView web && web.Source != null && !(loaded.TryGetValue(web, out var source) && source == web.Source))
            {
                loaded.AddOrUpdate(web, web.Source);
                var url = (web.Source as UrlWebViewSource)?.Url ?? "about:blank";
                var controller = (IWebViewController)web;
                var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, web.Source, url);
                controller.SendNavigating(navigating);
                if (!navigating.Cancel)
                    controller.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, web.Source, url, WebNavigationResult.Success));
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
                Load(child);
        }
    }
}
