// Part of the phone stand-in: plays Acr.UserDialogs on the phone's screen. Alerts, confirmations and prompts open as
// dialogs that wait for ok, cancel or answer; a toast is printed with the next screen.
using System;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;

namespace PhoneStandIn
{
    sealed class PhoneUserDialogs : IUserDialogs
    {
        readonly DialogModel dialogs;

        public PhoneUserDialogs(DialogModel dialogs) => this.dialogs = dialogs;

        public IDisposable Alert(string message, string title = null, string okText = null)
        {
            var dialog = new Dialog { Kind = DialogKind.Alert, Title = title, Message = message, OkText = okText ?? "OK" };
            _ = dialogs.Show(dialog);
            return new Dismiss(() => dialogs.Close(dialog, new DialogAnswer()));
        }

        public Task AlertAsync(string message, string title = null, string okText = null) =>
            dialogs.Show(new Dialog { Kind = DialogKind.Alert, Title = title, Message = message, OkText = okText ?? "OK" });

        public async Task<bool> ConfirmAsync(string message, string title, string okText, string cancelText, CancellationToken? cancelToken = null)
        {
            var dialog = new Dialog { Kind = DialogKind.Confirm, Title = title, Message = message, OkText = okText, CancelText = cancelText };
            using (cancelToken?.Register(() => dialogs.Close(dialog, new DialogAnswer())))
                return (await dialogs.Show(dialog)).Ok;
        }

        public Task<bool> ConfirmAsync(ConfirmConfig config) =>
            ConfirmAsync(config.Message, config.Title, config.OkText ?? "OK", config.CancelText ?? "Cancel");

        public async Task<PromptResult> PromptAsync(PromptConfig config)
        {
            var answer = await dialogs.Show(new Dialog
            {
                Kind = DialogKind.Prompt, Title = config.Title, Message = config.Message, Placeholder = config.Placeholder,
                Text = config.Text, OkText = config.OkText ?? "OK", CancelText = config.CancelText ?? "Cancel"
            });
            return new PromptResult(answer.Ok, answer.Ok ? answer.Text : null);
        }

        /// <summary>
        /// The dismissTimer is ignored and the returned handle does nothing, unlike
        /// Acr.UserDialogs, where a toast hides once its timer runs out or when the handle is
        /// disposed.
        /// </summary>
        public IDisposable Toast(string message, TimeSpan? dismissTimer)
        {
            dialogs.Toast(message);
            return new Dismiss(() => { });
        }

        sealed class Dismiss : IDisposable
        {
            readonly Action action;
            public Dismiss(Action action) => this.action = action;
            public void Dispose() => action();
        }
    }
}
