// Part of the phone stand-in: reads the shown page as a phone's screen would show it, top to bottom: each visible text,
// and, numbered, what can be tapped or typed into. List items are made through their templates, as a list renderer
// makes them. A view that is tapped (a gesture, a list item) takes the texts inside it into its own line.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace PhoneStandIn
{
    public sealed class Screen
    {
        internal readonly List<object> Lines = new List<object>();

        public Page Page { get; internal set; }
        public List<Target> Targets { get; } = new List<Target>();

        public override string ToString()
        {
            var text = new StringBuilder();
            if (Page == null)
                return "== (no page) ==";
            var title = string.IsNullOrEmpty(Page.Title) ? Page.GetType().Name : $"{Page.Title} ({Page.GetType().Name})";
            text.AppendLine($"== {title} ==");
            foreach (var line in Lines)
                text.AppendLine(line.ToString());
            return text.ToString().TrimEnd();
        }
    }

    sealed class ScreenReader
    {
        // The views that the phone made for the items of a CollectionView or CarouselView, kept as a renderer keeps
        // them, so that what the user typed into one stays.
        static readonly ConditionalWeakTable<ItemsView, Dictionary<object, View>> itemViews =
            new ConditionalWeakTable<ItemsView, Dictionary<object, View>>();

        readonly Screen screen = new Screen();
        string lastText;

        public static Screen Read(Page page)
        {
            var reader = new ScreenReader();
            reader.screen.Page = page;
            if (page != null)
            {
                foreach (var item in page.ToolbarItems)
                    reader.Add(new Target { Kind = TargetKind.ToolbarItem, Element = page, ToolbarItem = item, Fallback = item.Text }, null);
                reader.Visit(page, null);
            }
            return reader.screen;
        }

        void Visit(Element element, Target owner)
        {
            if (element is VisualElement visual)
            {
                // Only IsVisible hides an element here. Size, clipping and scrolling are not
                // weighed, so everything inside a ScrollView is read, where a phone shows only the
                // part that fits on its screen.
                if (!visual.IsVisible)
                    return;
                // What a renderer does for each element it shows: Forms then measures it and sends its page's dialogs.
                ((IVisualElementController)visual).IsPlatformEnabled = true;
            }
            switch (element)
            {
                case lormevex.TalnoRen.Mobile.CustomControls.Camera.CameraView camera:
                    PhoneCameraView.Attach(camera);
                    return;
                case Label label:
                    VisitLabel(label, owner);
                    return;
                case Button button:
                    Add(new Target { Kind = TargetKind.Button, Element = button, Fallback = button.Text }, owner);
                    return;
                case ImageButton imageButton:
                    Add(new Target { Kind = TargetKind.Button, Element = imageButton, Fallback = $"(image {SourceName(imageButton.Source)})" }, owner);
                    return;
                case Entry _:
                case Editor _:
                case SearchBar _:
                    Add(new Target { Kind = TargetKind.Entry, Element = element, Caption = Target.Placeholder((InputView)element) ?? lastText }, owner);
                    return;
                case Switch _:
                    Add(new Target { Kind = TargetKind.Switch, Element = element, Caption = lastText }, owner);
                    return;
                case CheckBox _:
                    Add(new Target { Kind = TargetKind.CheckBox, Element = element, Caption = lastText }, owner);
                    return;
                case Picker picker:
                    Add(new Target { Kind = TargetKind.Picker, Element = picker, Caption = string.IsNullOrEmpty(picker.Title) ? lastText : picker.Title }, owner);
                    return;
                case DatePicker _:
                    Add(new Target { Kind = TargetKind.DatePicker, Element = element, Caption = lastText }, owner);
                    return;
                case TimePicker _:
                    Add(new Target { Kind = TargetKind.TimePicker, Element = element, Caption = lastText }, owner);
                    return;
                case ActivityIndicator indicator:
                    if (indicator.IsRunning)
                        AddText("(busy)", owner);
                    return;
                // The page is not loaded or drawn: the line shows only the source's URL or HTML,
                // where a real WebView renders that page.
                case WebView web:
                    AddText($"(web page {(web.Source as UrlWebViewSource)?.Url ?? (web.Source as HtmlWebViewSource)?.Html})", owner);
                    return;
                case ListView list:
                    VisitListView(list, owner);
                    return;
                // A CarouselView comes here too and has all of its items listed, where a phone
                // shows one item at a time.
                case ItemsView items:
                    VisitItemsView(items, owner);
                    return;
            }
            if (element is View view && Taps(view).Any())
            {
                var fallback = view is Image image ? $"(image {SourceName(image.Source)})" : "(tap)";
                var target = new Target { Kind = TargetKind.Tap, Element = view, Fallback = fallback };
                Add(target, owner);
                owner = target;
            }
            foreach (var child in Children(element))
                Visit(child, owner);
        }

        void VisitLabel(Label label, Target owner)
        {
            var text = LabelText(label);
            if (Taps(label).Any())
                Add(new Target { Kind = TargetKind.Tap, Element = label, Fallback = text }, owner);
            else if (text.Length > 0)
                AddText(text, owner);
            if (label.FormattedText == null || !label.IsEnabled)
                return;
            foreach (var span in label.FormattedText.Spans.Where(s => s.GestureRecognizers.OfType<TapGestureRecognizer>().Any()))
                Add(new Target { Kind = TargetKind.Span, Element = label, Span = span, Fallback = Show(span.Text) }, owner);
        }

        /// <summary>
        /// LineBreakMode and MaxLines are not applied, so the whole text is read, where a phone may
        /// cut a long label short or end it with an ellipsis.
        /// </summary>
        static string LabelText(Label label)
        {
            var text = Show(label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text);
            if (label.TextTransform == TextTransform.Uppercase)
                return text.ToUpperInvariant();
            return label.TextTransform == TextTransform.Lowercase ? text.ToLowerInvariant() : text;
        }

        /// <summary>
        /// Every cell of the list is read, with no scrolling, where a real ListView shows only the
        /// rows that fit on the screen.
        /// </summary>
        void VisitListView(ListView list, Target owner)
        {
            var controller = (IListViewController)list;
            VisitHeader(controller.HeaderElement, list.Header, owner);
            var templated = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            if (list.IsGroupingEnabled)
            {
                for (var group = 0; group < templated.Count; group++)
                {
                    var cells = templated.GetGroup(group);
                    if (cells.HeaderContent != null)
                        VisitCell(cells.HeaderContent, owner);
                    for (var index = 0; index < cells.Count; index++)
                        AddListItem(list, cells[index], group, index, owner);
                }
            }
            else
            {
                for (var index = 0; index < templated.Count; index++)
                    AddListItem(list, templated[index], 0, index, owner);
            }
            VisitHeader(controller.FooterElement, list.Footer, owner);
        }

        void AddListItem(ListView list, Cell cell, int group, int index, Target owner)
        {
            var target = new Target { Kind = TargetKind.ListItem, Element = list, Cell = cell, Group = group, Index = index, Fallback = "(item)" };
            Add(target, owner);
            VisitCell(cell, target);
        }

        void VisitCell(Cell cell, Target owner)
        {
            switch (cell)
            {
                case ViewCell viewCell:
                    if (viewCell.View != null)
                        VisitItem(viewCell.View, owner);
                    break;
                case TextCell textCell:
                    AddText(Show(textCell.Text), owner);
                    if (!string.IsNullOrEmpty(textCell.Detail))
                        AddText(Show(textCell.Detail), owner);
                    break;
                default:
                    AddText(Show(cell.BindingContext?.ToString()), owner);
                    break;
            }
        }

        /// <summary>
        /// Every item of ItemsSource gets a view and a line, where a real CollectionView makes
        /// views only for the items scrolled into sight.
        /// </summary>
        void VisitItemsView(ItemsView items, Target owner)
        {
            var views = itemViews.GetOrCreateValue(items);
            var shown = new HashSet<View>();
            var structured = items as StructuredItemsView;
            VisitHeader(structured?.Header as View, structured?.Header, owner);
            var count = 0;
            if (items is GroupableItemsView groupable && groupable.IsGrouped)
            {
                foreach (var group in Enumerate(items.ItemsSource))
                {
                    // GroupFooterTemplate is not read, so no group footer is shown, unlike a real
                    // grouped CollectionView.
                    if (groupable.GroupHeaderTemplate != null)
                        Visit(ItemView(items, views, shown, ("header", group), group, groupable.GroupHeaderTemplate), owner);
                    foreach (var item in Enumerate(group as IEnumerable))
                        AddCollectionItem(items, views, shown, item, count++, owner);
                }
            }
            else
            {
                foreach (var item in Enumerate(items.ItemsSource))
                    AddCollectionItem(items, views, shown, item, count++, owner);
            }
            // EmptyViewTemplate is not used: an EmptyView that is not a View is shown as its
            // ToString() text, where Forms builds it through that template when one is set.
            if (count == 0)
            {
                if (items.EmptyView is View emptyView)
                    Visit(emptyView, owner);
                else if (items.EmptyView != null)
                    AddText(Show(items.EmptyView.ToString()), owner);
            }
            VisitHeader(structured?.Footer as View, structured?.Footer, owner);
            // Items gone from the source lose their views, as a renderer recycles them.
            foreach (var gone in views.Where(pair => !shown.Contains(pair.Value)).ToList())
            {
                items.RemoveLogicalChild(gone.Value);
                views.Remove(gone.Key);
            }
        }

        void AddCollectionItem(ItemsView items, Dictionary<object, View> views, HashSet<View> shown, object item, int index, Target owner)
        {
            var view = ItemView(items, views, shown, item, item, items.ItemTemplate);
            var target = new Target { Kind = TargetKind.CollectionItem, Element = view, Index = index, Item = item, Fallback = "(item)" };
            Add(target, owner);
            VisitItem(view, target);
        }

        // An item's own gestures are run by the item's tap, so its root is read without them.
        void VisitItem(View view, Target item)
        {
            if (!view.IsVisible)
                return;
            ((IVisualElementController)view).IsPlatformEnabled = true;
            if (view is Label label)
                AddText(LabelText(label), item);
            else if (view is Layout)
                foreach (var child in Children(view))
                    Visit(child, item);
            else
                Visit(view, item);
        }

        static View ItemView(ItemsView items, Dictionary<object, View> views, HashSet<View> shown, object key, object item, DataTemplate template)
        {
            if (!views.TryGetValue(key ?? items, out var view))
            {
                var chosen = template is DataTemplateSelector selector ? selector.SelectTemplate(item, items) : template;
                view = chosen?.CreateContent() as View ?? new Label { Text = item?.ToString() };
                view.BindingContext = item;
                items.AddLogicalChild(view);
                views[key ?? items] = view;
            }
            shown.Add(view);
            return view;
        }

        void VisitHeader(Element element, object header, Target owner)
        {
            if (element is View view)
                Visit(view, owner);
            else if (header is string text)
                AddText(Show(text), owner);
        }

        void Add(Target target, Target owner)
        {
            target.Number = screen.Targets.Count + 1;
            screen.Targets.Add(target);
            screen.Lines.Add(target);
            if (owner != null && target.Kind != TargetKind.Span)
                owner.Parts.Add(target.Text);
        }

        void AddText(string text, Target owner)
        {
            if (string.IsNullOrEmpty(text))
                return;
            lastText = text;
            if (owner != null)
                owner.Parts.Add(text);
            else
                screen.Lines.Add(text);
        }

        internal static IEnumerable<TapGestureRecognizer> Taps(View view) =>
            view.InputTransparent ? Enumerable.Empty<TapGestureRecognizer>() : view.GestureRecognizers.OfType<TapGestureRecognizer>();

        static IEnumerable<Element> Children(Element element)
        {
            // A copy: a page may add children while it is laid out, as the reader walks them.
            var children = ((IElementController)element).LogicalChildren.ToList();
            if (element is Grid)
                return children.OrderBy(c => Grid.GetRow(c)).ThenBy(c => Grid.GetColumn(c)).ToList();
            return children;
        }

        static IEnumerable<object> Enumerate(IEnumerable source) => source?.Cast<object>() ?? Enumerable.Empty<object>();

        static string SourceName(ImageSource source) =>
            (source as FileImageSource)?.File ?? (source as UriImageSource)?.Uri?.ToString() ?? "";

        // Texts are shown on one line; icon-font glyphs (the private use area) show as "(icon)".
        static string Show(string text) =>
            text == null ? "" : Regex.Replace(Regex.Replace(text, @"\s+", " ").Trim(), @"[\uE000-\uF8FF]+", "(icon)");
    }
}
