/*
 * Holds the state for a web page screen: its title and address, plus delegates the view can supply
 * for refresh and for back and forward navigation with their availability checks. Both commands
 * take the WebViewer as their parameter. Back steps through web history when it can and otherwise
 * leaves the screen through NavService; forward only moves within web history. Both commands are
 * gated by the shared CanExecuteCommands flag, which each clears while it runs.
 */
using System;
using System.Windows.Input;
using lormevex.TalnoRen.Mobile.CustomControls.Web;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.ViewModels.Web
{
    public class WebViewViewModel : BaseViewModel
    {
        private string _pageTitle;
        public string PageTitle
        {
            get => _pageTitle;
            set { Set(()=>PageTitle, ref _pageTitle, value); }
        }
        private string _uri;
        public string Uri
        {
            get => _uri;
            set { Set(() => Uri, ref _uri, value); }
        }
        /// <summary>
        /// These delegates are stored with change notification so the view can assign them; nothing
        /// in this class invokes them.
        /// </summary>
        private Action _refresh;
        public Action Refresh
        {
            get => _refresh;
            set { Set(() => Refresh, ref _refresh, value); }
        }

        private Action _goBack;
        public Action GoBack
        {
            get => _goBack;
            set { Set(() => GoBack, ref _goBack, value); }
        }
        private Func<bool> _canGoBack;
        public Func<bool> CanGoBack
        {
            get => _canGoBack;
            set { Set(() => CanGoBack, ref _canGoBack, value); }
        }

        private Action _goForward;
        public Action GoForward
        {
            get => _goForward;
            set { Set(() => GoForward, ref _goForward, value); }
        }
        private Func<bool> _canGoForward;
        public Func<bool> CanGoForward
        {
            get => _canGoForward;
            set { Set(() => CanGoForward, ref _canGoForward, value); }
        }
        private ICommand _webBackButtonCmd;
        public ICommand WebBackButtonCmd
        {
            get
            {
                if (_webBackButtonCmd == null)
                {
                    _webBackButtonCmd = new Command(HandleWebBackButtonCmd, WebBackButtonCmdCanExecute);
                }

                return _webBackButtonCmd;
            }
        }
        private bool WebBackButtonCmdCanExecute(object arg)
        {
            return CanExecuteCommands;
        }
        private async void HandleWebBackButtonCmd(object obj)
        {
            CanExecuteCommands = false;
            // Any parameter that is not a WebViewer, or a viewer with no history to go back to,
            // pops the app's navigation stack instead.
            if (obj is WebViewer viewer && viewer.CanGoBack)
            {
                viewer.GoBack();
            }
            else
            {
                await NavService.GoBack();
            }

            // Re-enabled only after app navigation has been awaited.
            CanExecuteCommands = true;
        }

        private ICommand _webForwardButtonCmd;
        public ICommand WebForwardButtonCmd
        {
            get
            {
                if (_webForwardButtonCmd == null)
                {
                    _webForwardButtonCmd = new Command(HandleWebForwardButtonCmd, WebForwardButtonCmdCanExecute);
                }

                return _webForwardButtonCmd;
            }
        }
        private bool WebForwardButtonCmdCanExecute(object arg)
        {
            return CanExecuteCommands;
        }
        private void HandleWebForwardButtonCmd(object obj)
        {
            CanExecuteCommands = false;

            // A parameter that is not a WebViewer makes this command do nothing apart from
            // toggling the flag.
            if (obj is WebViewer viewer)
            {
                viewer.GoForward();
            }

            CanExecuteCommands = true;
        }
    }
}
