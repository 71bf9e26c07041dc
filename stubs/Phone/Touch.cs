// Part of the phone stand-in: what the user's finger does to an element, as a platform's renderer would pass it on to
// Xamarin.Forms: a tap, typing, a toggle, a pick from a list. Each gives what went wrong, or null.
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace PhoneStandIn
{
    static class Touch
    {
        public static bool IsTappable(TargetKind kind) =>
            kind == TargetKind.Button || kind == TargetKind.Tap || kind == TargetKind.Span || kind == TargetKind.ToolbarItem
            || kind == TargetKind.ListItem || kind == TargetKind.CollectionItem || kind == TargetKind.Switch || kind == TargetKind.CheckBox;

        public static bool Takes(string verb, TargetKind kind) =>
            verb == "type" ? kind == TargetKind.Entry
            : verb == "toggle" ? kind == TargetKind.Switch || kind == TargetKind.CheckBox
            : kind == TargetKind.Picker || kind == TargetKind.DatePicker || kind == TargetKind.TimePicker;

        // The entry the user typed into keeps the focus (and its keyboard) until the finger goes elsewhere.
        static InputView typingInto;

        public static string Tap(Target target)
        {
            if (!IsTappable(target.Kind))
                return $"[{target.Number}] is not tapped: {(target.Kind == TargetKind.Entry ? "type" : "pick")} instead";
            if (Disabled(target))
                return $"[{target.Number}] is disabled";
            // The tap reaches its element while the entry still has the focus; the entry then loses it.
            try { return TapElement(target); }
            finally { StopTyping(); }
        }

        static string TapElement(Target target)
        {
            switch (target.Kind)
            {
                case TargetKind.Button:
                    if (target.Element is IButtonController button)
                    {
                        button.SendPressed();
                        button.SendReleased();
                        button.SendClicked();
                    }
                    else
                    {
                        var imageButton = (ImageButton)target.Element;
                        imageButton.SendPressed();
                        imageButton.SendReleased();
                        imageButton.SendClicked();
                    }
                    return null;
                case TargetKind.Tap:
                    SendTaps((View)target.Element);
                    return null;
                case TargetKind.Span:
                    foreach (var tap in target.Span.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                        tap.SendTapped((View)target.Element);
                    return null;
                case TargetKind.ToolbarItem:
                    if (!target.ToolbarItem.IsEnabled)
                        return $"[{target.Number}] is disabled";
                    ((IMenuItemController)target.ToolbarItem).Activate();
                    return null;
                case TargetKind.ListItem:
                    ((IListViewController)target.Element).NotifyRowTapped(target.Group, target.Index, target.Cell);
                    if (target.Cell is ViewCell viewCell && viewCell.View != null)
                        SendTaps(viewCell.View);
                    return null;
                case TargetKind.CollectionItem:
                    var itemView = (View)target.Element;
                    if (itemView.Parent is SelectableItemsView selectable)
                    {
                        if (selectable.SelectionMode == SelectionMode.Single)
                            selectable.SelectedItem = target.Item;
                        else if (selectable.SelectionMode == SelectionMode.Multiple && !selectable.SelectedItems.Remove(target.Item))
                            selectable.SelectedItems.Add(target.Item);
                    }
                    SendTaps(itemView);
                    return null;
                default:
                    return Toggle(target);
            }
        }

        /// <summary>
        /// The whole text is set in one change that replaces what was there, so TextChanged is
        /// raised once with all of it, where a phone keyboard changes the text a character at a
        /// time; Type also raises no Completed, as a phone's return key would.
        /// </summary>
        public static string Type(Target target, string text)
        {
            if (target.Kind != TargetKind.Entry)
                return $"[{target.Number}] takes no typing";
            if (Disabled(target) || ((InputView)target.Element).IsReadOnly)
                return $"[{target.Number}] takes no typing now (disabled or read-only)";
            var input = (InputView)target.Element;
            if (input.MaxLength >= 0 && text.Length > input.MaxLength)
                text = text.Substring(0, input.MaxLength);
            if (typingInto != input)
            {
                StopTyping();
                input.FocusChangeRequested += FocusRequested;
                ((IElementController)input).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
                typingInto = input;
            }
            ((IElementController)input).SetValueFromRenderer(TextProperty(input), text);
            return null;
        }

        public static string Toggle(Target target)
        {
            if (target.Kind != TargetKind.Switch && target.Kind != TargetKind.CheckBox)
                return $"[{target.Number}] has no on and off";
            if (Disabled(target))
                return $"[{target.Number}] is disabled";
            StopTyping();
            var controller = (IElementController)target.Element;
            if (target.Element is Switch toggle)
                controller.SetValueFromRenderer(Switch.IsToggledProperty, !toggle.IsToggled);
            else
                controller.SetValueFromRenderer(CheckBox.IsCheckedProperty, !((CheckBox)target.Element).IsChecked);
            return null;
        }

        public static string Pick(Target target, string choice)
        {
            if (!Takes("pick", target.Kind))
                return $"[{target.Number}] has nothing to pick";
            if (Disabled(target))
                return $"[{target.Number}] is disabled";
            StopTyping();
            var element = (VisualElement)target.Element;
            var controller = (IElementController)element;
            switch (element)
            {
                case Picker picker:
                    var items = picker.Items.ToList();
                    var index = items.FindIndex(i => string.Equals(i, choice, StringComparison.OrdinalIgnoreCase));
                    if (index < 0)
                        index = items.FindIndex(i => i.IndexOf(choice, StringComparison.OrdinalIgnoreCase) >= 0);
                    if (index < 0 || choice.Length == 0)
                        return $"[{target.Number}] has no choice \"{choice}\"";
                    Focused(picker, () => controller.SetValueFromRenderer(Picker.SelectedIndexProperty, index));
                    return null;
                case DatePicker datePicker:
                    if (!DateTime.TryParse(choice, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                        return $"\"{choice}\" is not a date (say 2024-01-31)";
                    if (date.Date < datePicker.MinimumDate || date.Date > datePicker.MaximumDate)
                        return $"{choice} is outside {datePicker.MinimumDate:yyyy-MM-dd} to {datePicker.MaximumDate:yyyy-MM-dd}";
                    Focused(datePicker, () => controller.SetValueFromRenderer(DatePicker.DateProperty, date.Date));
                    return null;
                default:
                    if (!TimeSpan.TryParse(choice, CultureInfo.InvariantCulture, out var time))
                        return $"\"{choice}\" is not a time (say 14:30)";
                    Focused(element, () => controller.SetValueFromRenderer(TimePicker.TimeProperty, time));
                    return null;
            }
        }

        static bool Disabled(Target target) => target.Element is VisualElement visual && !visual.IsEnabled;

        /// <summary>
        /// Each tap recognizer fires on a single tap here, whatever its NumberOfTapsRequired, where
        /// a phone fires one that asks for two taps only on a double tap.
        /// </summary>
        static void SendTaps(View view)
        {
            foreach (var tap in ScreenReader.Taps(view).ToList())
                tap.SendTapped(view);
        }

        // The user's finger focuses the element, changes it and leaves it, as on a phone.
        static void Focused(VisualElement element, Action change)
        {
            var controller = (IElementController)element;
            controller.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
            change();
            controller.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
        }

        static void StopTyping()
        {
            var input = typingInto;
            if (input == null)
                return;
            typingInto = null;
            input.FocusChangeRequested -= FocusRequested;
            ((IElementController)input).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
        }

        // What a renderer does when the app calls Focus() or Unfocus() on the entry being typed into.
        static void FocusRequested(object sender, VisualElement.FocusRequestArgs request)
        {
            if (!request.Focus && sender == typingInto)
                StopTyping();
            request.Result = true;
        }

        static BindableProperty TextProperty(InputView input) =>
            input is Entry ? Entry.TextProperty : input is Editor ? Editor.TextProperty : SearchBar.TextProperty;
    }
}
