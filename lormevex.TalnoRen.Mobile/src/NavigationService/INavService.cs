/*
 * Declares page navigation around a Xamarin.Forms NavigationPage, which Initialize receives. Pages
 * are pushed normally or modally, either as instances or by type T, optionally with a model of
 * type U. They can then be popped, or the stack unwound to a given page type or back to a given
 * page.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.NavigationService
{
    public interface INavService
    {
        NavigationPage _navigation { get; }

        T GetPage<T>();
        Task GoBack();
        Task GotoRootAsync();
        void Initialize(NavigationPage navigation);
        Task InsertAndGoBack(Page backToThis);
        Task NavigateAsync(Page page, bool animated = true);
        Task NavigateAsync<T, U>(U model, bool animated = true) where T : Page;
        Task NavigateAsync<T>(bool animated = true) where T : Page;
        Task PopAllModalsAsync();
        Task PopModal();
        Task PushModalAsync(Page page, bool animated = true);
        Task PushModalAsync<T, U>(U model, bool animated = true) where T : Page;
        Task PushModalAsync<T>(bool animated = true) where T : Page;
        Task UnstackToType(Type pageType);
        Task UnstackAllGoBack(Page backToThis);
        Task NavigateAsync<T, U>(T page, U model, bool animated = true) where T : Page;
        void ClearStackToType(Type pageType);
    }
}
