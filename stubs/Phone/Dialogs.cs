// Part of the phone stand-in: what the phone shows above the app (alerts, confirmations, prompts, action sheets, the
// file picker and the camera), each waiting for the user's answer, and what it shows in passing (toasts, a loading
// banner). Page.DisplayAlert and friends, the device stand-ins and a dialogs service all open their dialogs here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace PhoneStandIn
{
    public enum DialogKind { Alert, Confirm, Prompt, ActionSheet, File, Camera }

    /// <summary>One open dialog. OkText and CancelText name its buttons; an alert with one button has OkText only.</summary>
    public sealed class Dialog
    {
        internal readonly TaskCompletionSource<DialogAnswer> Answered =
            new TaskCompletionSource<DialogAnswer>(TaskCreationOptions.RunContinuationsAsynchronously);

        public DialogKind Kind { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; }
        public string CancelText { get; set; }
        /// <summary>An action sheet's destructive choice.</summary>
        public string DestructionText { get; set; }
        /// <summary>An action sheet's choices.</summary>
        public IList<string> Choices { get; set; } = new List<string>();
        public string Placeholder { get; set; }
        /// <summary>A prompt's text as it opens.</summary>
        public string Text { get; set; }
    }

    /// <summary>
    /// How a dialog closed: Ok is false when cancelled; Text is the prompt's text, the chosen action, or the path of the
    /// picked file or photo.
    /// </summary>
    public sealed class DialogAnswer
    {
        public bool Ok { get; set; }
        public string Text { get; set; }
    }

    public sealed class DialogModel
    {
        readonly object gate = new object();
        readonly List<Dialog> open = new List<Dialog>();
        readonly List<string> toasts = new List<string>();

        /// <summary>The loading banner's text while one shows, else null.</summary>
        public string Loading { get; set; }

        public Dialog Top
        {
            get { lock (gate) return open.LastOrDefault(); }
        }

        /// <summary>Opens <paramref name="dialog"/> above the others; the task ends when the user answers it.</summary>
        public Task<DialogAnswer> Show(Dialog dialog)
        {
            lock (gate)
                open.Add(dialog);
            return dialog.Answered.Task;
        }

        /// <summary>Closes <paramref name="dialog"/> with <paramref name="answer"/> (also for a dialog dismissed by the app).</summary>
        public void Close(Dialog dialog, DialogAnswer answer)
        {
            lock (gate)
                if (!open.Remove(dialog))
                    return;
            dialog.Answered.TrySetResult(answer);
        }

        /// <summary>Shows <paramref name="message"/> once, with the next screen.</summary>
        public void Toast(string message)
        {
            lock (gate)
                toasts.Add(message);
        }

        /// <summary>
        /// Answers the top dialog with a user's command (ok, cancel, answer, file, photo; back cancels); gives what went
        /// wrong, or null.
        /// </summary>
        internal string Answer(string command, string text)
        {
            var dialog = Top;
            if (dialog == null)
                return "no dialog is open";
            var kind = dialog.Kind;
            switch (command)
            {
                case "back":
                case "cancel":
                    if (kind == DialogKind.ActionSheet && dialog.CancelText == null)
                        return "this action sheet has no cancel: answer one of its choices";
                    Close(dialog, new DialogAnswer { Ok = false, Text = kind == DialogKind.ActionSheet ? dialog.CancelText : null });
                    return null;
                case "ok":
                    if (kind == DialogKind.ActionSheet || kind == DialogKind.File || kind == DialogKind.Camera)
                        return $"this {Name(kind)} has no OK button: {Hint(dialog)}";
                    Close(dialog, new DialogAnswer { Ok = true, Text = dialog.Text ?? "" });
                    return null;
                case "answer":
                    if (kind == DialogKind.Prompt)
                    {
                        Close(dialog, new DialogAnswer { Ok = true, Text = text });
                        return null;
                    }
                    if (kind == DialogKind.File || kind == DialogKind.Camera)
                        return Hint(dialog);
                    var buttons = dialog.Choices.Concat(new[] { dialog.DestructionText, dialog.OkText, dialog.CancelText }).Where(b => b != null);
                    var chosen = buttons.FirstOrDefault(b => string.Equals(b, text, StringComparison.OrdinalIgnoreCase));
                    if (chosen == null)
                        return $"\"{text}\" is not a choice here: {Hint(dialog)}";
                    var ok = chosen != dialog.CancelText;
                    Close(dialog, new DialogAnswer { Ok = ok, Text = chosen });
                    return null;
                case "file":
                case "photo":
                    if (kind != (command == "file" ? DialogKind.File : DialogKind.Camera))
                        return $"no {(command == "file" ? "file picker" : "camera")} is open: {Hint(dialog)}";
                    if (!System.IO.File.Exists(text))
                        return $"no file at {text}";
                    Close(dialog, new DialogAnswer { Ok = true, Text = System.IO.Path.GetFullPath(text) });
                    return null;
            }
            return $"unknown answer {command}";
        }

        /// <summary>
        /// Writes the toasts not yet shown (shown once, to the user), the loading banner and the open dialogs, lowest
        /// first.
        /// </summary>
        internal void Print(StringBuilder screen, bool shownToUser)
        {
            lock (gate)
            {
                foreach (var toast in toasts)
                    screen.AppendLine($"-- toast: {toast}");
                if (shownToUser)
                    toasts.Clear();
                if (Loading != null)
                    screen.AppendLine($"-- loading: {Loading}");
                foreach (var dialog in open)
                {
                    screen.AppendLine($"+++ {Name(dialog.Kind)}{(string.IsNullOrEmpty(dialog.Title) ? "" : ": " + dialog.Title)}");
                    if (!string.IsNullOrEmpty(dialog.Message))
                        screen.AppendLine("| " + dialog.Message.Replace("\n", "\n| "));
                    if (dialog.Kind == DialogKind.Prompt)
                        screen.AppendLine($"| text \"{dialog.Placeholder}\": {dialog.Text}");
                    screen.AppendLine("| " + Hint(dialog));
                }
            }
        }

        static string Name(DialogKind kind) =>
            kind == DialogKind.ActionSheet ? "action sheet" : kind == DialogKind.File ? "file picker" : kind.ToString().ToLowerInvariant();

        static string Hint(Dialog dialog)
        {
            var hints = new List<string>();
            switch (dialog.Kind)
            {
                case DialogKind.File:
                    hints.Add("file PATH");
                    break;
                case DialogKind.Camera:
                    hints.Add("photo PATH");
                    break;
                case DialogKind.ActionSheet:
                    hints.AddRange(dialog.Choices.Concat(new[] { dialog.DestructionText }).Where(c => c != null).Select(c => $"answer {c}"));
                    break;
                case DialogKind.Prompt:
                    hints.Add("answer TEXT");
                    break;
            }
            if (dialog.OkText != null && dialog.Kind != DialogKind.ActionSheet)
                hints.Add($"ok ({dialog.OkText})");
            if (dialog.CancelText != null || dialog.Kind == DialogKind.File || dialog.Kind == DialogKind.Camera)
                hints.Add($"cancel{(dialog.CancelText == null ? "" : $" ({dialog.CancelText})")}");
            return string.Join(" | ", hints);
        }
    }
}
