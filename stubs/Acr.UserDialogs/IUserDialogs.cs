// Stand-in for Acr.UserDialogs' IUserDialogs: the dialogs the app opens. Off a phone the host shows them: the
// phone stand-in implements this interface and sets UserDialogs.Instance.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        IDisposable Alert(string message, string title = null, string okText = null);
        Task AlertAsync(string message, string title = null, string okText = null);
        Task<bool> ConfirmAsync(string message, string title, string okText, string cancelText, CancellationToken? cancelToken = null);
        Task<bool> ConfirmAsync(ConfirmConfig config);
        Task<PromptResult> PromptAsync(PromptConfig config);
        IDisposable Toast(string message, TimeSpan? dismissTimer);
    }
}
