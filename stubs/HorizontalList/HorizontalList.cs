// Stand-in for the HorizontalList package's HorizontalList: a ScrollView over a StackLayout that makes one child
// per item of ItemsSource from ItemTemplate, laid out along ListOrientation; tapping an item makes it SelectedItem.
using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace HorizontalList
{
    public class HorizontalList : ScrollView
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(HorizontalList), null,
                propertyChanged: OnItemsSourceChanged);

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(HorizontalList), null,
                propertyChanged: (bindable, oldValue, newValue) => ((HorizontalList)bindable).Populate());

        public static readonly BindableProperty ListOrientationProperty =
            BindableProperty.Create(nameof(ListOrientation), typeof(StackOrientation), typeof(HorizontalList),
                StackOrientation.Horizontal,
                propertyChanged: (bindable, oldValue, newValue) => ((HorizontalList)bindable).ApplyOrientation());

        public static readonly BindableProperty SelectedItemProperty =
            BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(HorizontalList), null, BindingMode.TwoWay);

        private readonly StackLayout _itemsLayout = new StackLayout();

        public HorizontalList()
        {
            Content = _itemsLayout;
            ApplyOrientation();
        }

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

        public StackOrientation ListOrientation
        {
            get { return (StackOrientation)GetValue(ListOrientationProperty); }
            set { SetValue(ListOrientationProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var list = (HorizontalList)bindable;
            if (oldValue is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= list.OnCollectionChanged;
            if (newValue is INotifyCollectionChanged newCollection)
                newCollection.CollectionChanged += list.OnCollectionChanged;
            list.Populate();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Populate();
        }

        private void ApplyOrientation()
        {
            _itemsLayout.Orientation = ListOrientation;
            Orientation = ListOrientation == StackOrientation.Horizontal ? ScrollOrientation.Horizontal : ScrollOrientation.Vertical;
        }

        private void Populate()
        {
            _itemsLayout.Children.Clear();
            if (ItemsSource == null || ItemTemplate == null)
                return;
            foreach (var item in ItemsSource)
            {
                var content = ItemTemplate.CreateContent();
                var view = content is ViewCell cell ? cell.View : (View)content;
                view.BindingContext = item;
                view.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => SelectedItem = item) });
                _itemsLayout.Children.Add(view);
            }
        }
    }
}
