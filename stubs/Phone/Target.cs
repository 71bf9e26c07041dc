// Part of the phone stand-in: one thing on the screen that the user can tap, type into, toggle or pick from, with the
// number it shows under and what a real touch on it does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace PhoneStandIn
{
    public enum TargetKind { Button, Tap, Span, ToolbarItem, ListItem, CollectionItem, Entry, Switch, CheckBox, Picker, DatePicker, TimePicker }

    public sealed class Target
    {
        internal readonly List<string> Parts = new List<string>();

        public int Number { get; internal set; }
        public TargetKind Kind { get; internal set; }
        public Element Element { get; internal set; }
        /// <summary>What "tap TEXT" looks for: a button's text, a tapped view's texts, a list item's texts.</summary>
        public string Text => Parts.Count == 0 ? Fallback ?? "" : string.Join(" | ", Parts);
        /// <summary>What "type TEXT" and "pick TEXT" look for: a placeholder or title, else the text just above.</summary>
        public string Caption { get; internal set; }
        internal string Fallback;
        internal Span Span;
        internal ToolbarItem ToolbarItem;
        internal Cell Cell;
        internal int Group;
        internal int Index;
        internal object Item;

        public override string ToString()
        {
            var line = $"[{Number}] {Describe()}";
            return Element is VisualElement visual && !visual.IsEnabled ? line + " (disabled)" : line;
        }

        string Describe()
        {
            switch (Kind)
            {
                case TargetKind.Button:
                    return $"button \"{Text}\"";
                case TargetKind.ToolbarItem:
                    return $"toolbar \"{Text}\"";
                case TargetKind.Entry:
                    var input = (InputView)Element;
                    var text = input.Text ?? "";
                    if (Element is Entry entry && entry.IsPassword)
                        text = new string('*', text.Length);
                    var name = Element is Editor ? "editor" : Element is SearchBar ? "search" : "entry";
                    return $"{name}{Quoted(Placeholder(input))}: {text}";
                case TargetKind.Switch:
                    return $"switch: {(((Switch)Element).IsToggled ? "on" : "off")}";
                case TargetKind.CheckBox:
                    return $"checkbox: {(((CheckBox)Element).IsChecked ? "on" : "off")}";
                case TargetKind.Picker:
                    var picker = (Picker)Element;
                    var choices = picker.Items.Take(30).ToList();
                    var more = picker.Items.Count > choices.Count ? $" | ... {picker.Items.Count - choices.Count} more" : "";
                    var selected = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "";
                    return $"picker{Quoted(picker.Title)}: {selected}{(selected.Length > 0 ? " " : "")}(choices: {string.Join(" | ", choices)}{more})";
                case TargetKind.DatePicker:
                    return $"date: {((DatePicker)Element).Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)}";
                case TargetKind.TimePicker:
                    return $"time: {((TimePicker)Element).Time:hh\\:mm}";
                default:
                    return Text;
            }
        }

        internal static string Placeholder(InputView input) =>
            (input as Entry)?.Placeholder ?? (input as Editor)?.Placeholder ?? (input as SearchBar)?.Placeholder;

        static string Quoted(string text) => string.IsNullOrEmpty(text) ? "" : $" \"{text}\"";
    }
}
