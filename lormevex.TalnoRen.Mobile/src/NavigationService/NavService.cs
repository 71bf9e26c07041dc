/*
 * Handles page navigation through one NavigationPage, which Initialize must supply before any
 * other call, since every method uses it. Pages are either passed in or resolved from
 * ServiceLocator.Current, can be given a model as BindingContext, and are then pushed, pushed
 * modally or popped. Several methods reshape the stack by removing pages under the visible one, or
 * by inserting a page under it and popping. That way the target becomes visible without a forward
 * push.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using lormevex.TalnoRen.Service.Interfaces;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.NavigationService
{
    public class NavService : INavService
    {
        private readonly object _sync = new object();
        /// <summary>
        /// Null until Initialize runs; calling Initialize again replaces it for all later calls.
        /// </summary>
        public NavigationPage _navigation { get; private set; }

        public void Initialize(NavigationPage navigation) => _navigation = navigation;

        public async Task InsertAndGoBack(Page backToThis)
        {
            // Placing backToThis directly under the current page and then popping makes it visible
            // and drops the current page.
            _navigation.Navigation.InsertPageBefore(backToThis, _navigation.CurrentPage);
            await GoBack();
        }

        public async Task UnstackToType(Type pageType)
        {
            var cnt = _navigation.Navigation.NavigationStack.Count;

            // If the top page already has pageType, nothing happens. Otherwise, pages just below
            // the top are removed until one of pageType is there, and then the top is popped.
            // Example: with [Root, A, B, C] and pageType A, B is removed, A is found at index 1,
            // and C is popped. The cnt > 2 bound keeps the root, so with no match the stack pops
            // back to the root.
            if (_navigation.Navigation.NavigationStack.ElementAt(cnt - 1).GetType() != pageType)
            {
                //go down the order by one (as current is on the top) so remove all until you have page type
                while (cnt > 2)
                {
                    var pageToCheck = _navigation.Navigation.NavigationStack.ElementAt(cnt - 2);
                    if (pageToCheck.GetType() == pageType) break;

                    _navigation.Navigation.RemovePage(pageToCheck);
                    cnt--;
                }
                await GoBack();
            }
        }
        
        public void ClearStackToType(Type pageType)
        {
            var cnt = _navigation.Navigation.NavigationStack.Count;

            // Runs the same scan as UnstackToType but never pops, so the top page stays visible.
            // Its cnt > 1 bound also lets the check reach index 0.
            if (_navigation.Navigation.NavigationStack.ElementAt(cnt - 1).GetType() != pageType)
            {
                //just remove all upto the page type and leave it in the stack, no navigation
                while (cnt > 1)
                {
                    var pageToRemove = _navigation.Navigation.NavigationStack.ElementAt(cnt - 2);
                    if (pageToRemove.GetType() == pageType) break;
                    
                    _navigation.Navigation.RemovePage(pageToRemove);
                    cnt--;
                }
            }
        }

        public async Task GotoRootAsync()
        {
            await _navigation.PopToRootAsync();
        }

        public async Task GoBack()
        {
            await _navigation.PopAsync();
        }

        public async Task NavigateAsync<T, U>(U model, bool animated = true) where T : Page
        {
            //NOTE: because of CommonServiceLocator (needed for proper behaviour) views need to be resolved here as a region, not element so we need to create instance.
            var page =  ServiceLocator.Current.GetInstance<T>();
            // The model is set before the push, so the page already has its BindingContext when it
            // is shown.
            page.BindingContext = model;
            await _navigation.Navigation.PushAsync(page, animated);
        }

        public async Task NavigateAsync<T, U>(T page, U model, bool animated = true) where T : Page
        {
            await _navigation.Navigation.PushAsync(page, animated);
        }

        public async Task NavigateAsync<T>(bool animated = true) where T : Page
        {
            var page = ServiceLocator.Current.GetInstance<T>();
            await _navigation.Navigation.PushAsync(page, animated);
        }

        public async Task NavigateAsync(Page page, bool animated = true)
        {
            await _navigation.Navigation.PushAsync(page, animated);
        }

        public T GetPage<T>()
        {
            // Only GetPage takes this lock; the other methods resolve pages without it.
            lock (_sync) //avoid resolving at the same time
            {
                return ServiceLocator.Current.GetInstance<T>();
            }
        }

        public async Task PushModalAsync<T, U>(U model, bool animated = true) where T : Page
        {
            var page = ServiceLocator.Current.GetInstance<T>();
            page.BindingContext = model;
            await _navigation.Navigation.PushModalAsync(page, animated);
        }

        public async Task PushModalAsync<T>(bool animated = true) where T : Page
        {
            var page = ServiceLocator.Current.GetInstance<T>();
            await _navigation.Navigation.PushModalAsync(page, animated);
        }

        public async Task PushModalAsync(Page page, bool animated = true)
        {
            await _navigation.Navigation.PushModalAsync(page, animated);
        }

        public async Task PopModal()
        {
            await _navigation.Navigation.PopModalAsync();
        }

        public async Task PopAllModalsAsync()
        {
            // The count is read once, and each pop is awaited before the next, so modals leave top
            // first.
            var cnt = _navigation.Navigation.ModalStack.Count;

            while (cnt > 0)
            {
                await _navigation.Navigation.PopModalAsync();
                --cnt;
            }
        }

        //NOTE: this method is safe only if not called on App.LoadApplication() or not uses the ServiceLocator.Current.GetInstance()
        //NOTE II: do not use the ILogger logger here as init order issues may appear
        public async Task UnstackAllGoBack(Page backToThis)
        {
            try
            {
                // Walks from the top down to index 0 and removes every page whose type differs
                // from the current page's type, so the current page and any pages of the same type
                // stay.
                for (var i= _navigation.Navigation.NavigationStack.Count - 1; i >  - 1; i --)
                {
                    var page = _navigation.Navigation.NavigationStack.ElementAt(i);

                    if (page.GetType() != _navigation.CurrentPage.GetType())
                    {
                        _navigation.Navigation.RemovePage(page);
                    }
                }

                // With the stack trimmed, backToThis goes under the current page and the pop
                // reveals it.
                _navigation.Navigation.InsertPageBefore(backToThis, _navigation.CurrentPage);
                await GoBack();
            }
            catch (Exception ex)
            {
                // Failures are logged, not rethrown, and ILogger is resolved only on this path.
                var logger = ServiceLocator.Current.GetInstance<ILogger>(); //resolved here to avoid init order problem
                logger.LogError(ex, "NavService", "UnstackAllGoBack");
            }
        }
    }
}
