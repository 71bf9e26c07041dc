// Stand-in for Xamarin.CustomControls.RepeaterView's RepeaterView: a StackLayout that makes one child per item of
// ItemsSource from ItemTemplate (the view of a ViewCell is taken out of the cell), with separators between the
// items, EmptyText in place of an empty list, and SelectedItemCommand run with the item that is tapped.
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Input;
using Xamarin.Forms;

namespace Xamarin.CustomControls
{
    public class RepeaterView : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(RepeaterView), null,
                propertyChanged: OnItemsSourceChanged);

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(RepeaterView), null,
                propertyChanged: OnLayoutPropertyChanged);

        public static readonly BindableProperty EmptyTextProperty =
            BindableProperty.Create(nameof(EmptyText), typeof(string), typeof(RepeaterView), null,
                propertyChanged: OnLayoutPropertyChanged);

        public static readonly BindableProperty ShowSeparatorProperty =
            BindableProperty.Create(nameof(ShowSeparator), typeof(bool), typeof(RepeaterView), true,
                propertyChanged: OnLayoutPropertyChanged);

        public static readonly BindableProperty SeparatorColorProperty =
            BindableProperty.Create(nameof(SeparatorColor), typeof(Color), typeof(RepeaterView), Color.LightGray,
                propertyChanged: OnLayoutPropertyChanged);

        public static readonly BindableProperty SeparatorHeightProperty =
            BindableProperty.Create(nameof(SeparatorHeight), typeof(double), typeof(RepeaterView), 1.0,
                propertyChanged: OnLayoutPropertyChanged);

        public static readonly BindableProperty SelectedItemCommandProperty =
            BindableProperty.Create(nameof(SelectedItemCommand), typeof(ICommand), typeof(RepeaterView), null,
                propertyChanged: OnLayoutPropertyChanged);

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        public string EmptyText
        {
            get { return (string)GetValue(EmptyTextProperty); }
            set { SetValue(EmptyTextProperty, value); }
        }

        public bool ShowSeparator
        {
            get { return (bool)GetValue(ShowSeparatorProperty); }
            set { SetValue(ShowSeparatorProperty, value); }
        }

        public Color SeparatorColor
        {
            get { return (Color)GetValue(SeparatorColorProperty); }
            set { SetValue(SeparatorColorProperty, value); }
        }

        public double SeparatorHeight
        {
            get { return (double)GetValue(SeparatorHeightProperty); }
            set { SetValue(SeparatorHeightProperty, value); }
        }

        public ICommand SelectedItemCommand
        {
            get { return (ICommand)GetValue(SelectedItemCommandProperty); }
            set { SetValue(SelectedItemCommandProperty, value); }
        }

        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var repeater = (RepeaterView)bindable;
            if (oldValue is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= repeater.OnCollectionChanged;
            if (newValue is INotifyCollectionChanged newCollection)
                newCollection.CollectionChanged += repeater.OnCollectionChanged;
            repeater.Populate();
        }

        private static void OnLayoutPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((RepeaterView)bindable).Populate();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Populate();
        }

        private void Populate()
        {
            Children.Clear();
            var count = 0;
            if (ItemsSource != null && ItemTemplate != null)
            {
                foreach (var item in ItemsSource)
                {
                    if (count++ > 0 && ShowSeparator)
                        Children.Add(new BoxView { Color = SeparatorColor, HeightRequest = SeparatorHeight });
                    Children.Add(CreateItemView(item));
                }
            }
            if (count == 0 && !string.IsNullOrEmpty(EmptyText))
                Children.Add(new Label { Text = EmptyText });
        }

        private View CreateItemView(object item)
        {
            var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
            var content = template.CreateContent();
            View view;
            if (content is ViewCell cell)
            {
                cell.BindingContext = item;
                view = cell.View;
            }
            else
            {
                view = (View)content;
            }
            view.BindingContext = item;
            var command = SelectedItemCommand;
            if (command != null)
            {
                view.GestureRecognizers.Add(new TapGestureRecognizer { Command = command, CommandParameter = item });
            }
            return view;
        }
    }
}
