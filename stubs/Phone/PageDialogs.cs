// Part of the phone stand-in: Page.DisplayAlert, DisplayActionSheet and DisplayPromptAsync. Xamarin.Forms sends them to
// the platform as MessagingCenter signals; the phone shows each as a dialog and hands the user's answer back.
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneStandIn
{
    /// <summary>
    /// Routes the alert, action-sheet and prompt signals that Xamarin.Forms sends to the given
    /// DialogModel, and sets each result from the answer. Xamarin.Forms on Android shows these as
    /// native dialogs; this stub waits for a typed command instead.
    /// </summary>
    static class PageDialogs
    {
        public static void Subscribe(object subscriber, DialogModel dialogs)
        {
            MessagingCenter.Subscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName, async (page, arguments) =>
            {
                // With one button, Forms passes it as the cancel button.
                var answer = await dialogs.Show(new Dialog
                {
                    Kind = arguments.Accept == null ? DialogKind.Alert : DialogKind.Confirm,
                    Title = arguments.Title,
                    Message = arguments.Message,
                    OkText = arguments.Accept ?? arguments.Cancel,
                    CancelText = arguments.Accept == null ? null : arguments.Cancel
                });
                arguments.SetResult(arguments.Accept != null && answer.Ok);
            });
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(subscriber, Page.ActionSheetSignalName, async (page, arguments) =>
            {
                var answer = await dialogs.Show(new Dialog
                {
                    Kind = DialogKind.ActionSheet,
                    Title = arguments.Title,
                    CancelText = arguments.Cancel,
                    DestructionText = arguments.Destruction,
                    Choices = (arguments.Buttons ?? Enumerable.Empty<string>()).Where(b => b != null).ToList()
                });
                arguments.SetResult(answer.Text);
            });
            MessagingCenter.Subscribe<Page, PromptArguments>(subscriber, Page.PromptSignalName, async (page, arguments) =>
            {
                var answer = await dialogs.Show(new Dialog
                {
                    Kind = DialogKind.Prompt,
                    Title = arguments.Title,
                    Message = arguments.Message,
                    OkText = arguments.Accept,
                    CancelText = arguments.Cancel,
                    Placeholder = arguments.Placeholder,
                    Text = arguments.InitialValue
                });
                arguments.SetResult(answer.Ok ? answer.Text : null);
            });
        }

        public static void Unsubscribe(object subscriber)
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(subscriber, Page.ActionSheetSignalName);
            MessagingCenter.Unsubscribe<Page, PromptArguments>(subscriber, Page.PromptSignalName);
        }
    }
}
