// Stands in for Xamarin.CommunityToolkit's TabView, built from plain Xamarin.Forms views: a strip
// of header buttons (one per TabViewItem; a tap selects that tab) above a grid holding the items,
// of which only the selected one is visible. The first item starts selected.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    public enum TabStripPlacement
    {
        Top
    }

    public enum TabIndicatorPlacement
    {
        Bottom
    }

    [ContentProperty(nameof(TabItems))]
    public class TabView : ContentView
    {
        /// <summary>
        /// TabStripPlacement is kept but not applied: the strip always sits above the pages here,
        /// whereas the toolkit's TabView can also place it at the bottom.
        /// </summary>
        public static readonly BindableProperty TabStripPlacementProperty =
            BindableProperty.Create(nameof(TabStripPlacement), typeof(TabStripPlacement), typeof(TabView), TabStripPlacement.Top);

        public static readonly BindableProperty TabStripBackgroundColorProperty =
            BindableProperty.Create(nameof(TabStripBackgroundColor), typeof(Color), typeof(TabView), Color.Default,
                propertyChanged: (b, o, n) => ((TabView)b).strip.BackgroundColor = (Color)n);

        public static readonly BindableProperty TabStripHeightProperty =
            BindableProperty.Create(nameof(TabStripHeight), typeof(double), typeof(TabView), -1d,
                propertyChanged: (b, o, n) => ((TabView)b).strip.HeightRequest = (double)n);

        /// <summary>
        /// No indicator is drawn here, so TabIndicatorColor and TabIndicatorPlacement change
        /// nothing; the toolkit's TabView draws an indicator at the selected header.
        /// </summary>
        public static readonly BindableProperty TabIndicatorColorProperty =
            BindableProperty.Create(nameof(TabIndicatorColor), typeof(Color), typeof(TabView), Color.Default);

        public static readonly BindableProperty TabIndicatorPlacementProperty =
            BindableProperty.Create(nameof(TabIndicatorPlacement), typeof(TabIndicatorPlacement), typeof(TabView), TabIndicatorPlacement.Bottom);

        private readonly StackLayout strip = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };
        private readonly Grid pages = new Grid();
        private readonly List<KeyValuePair<Button, TabViewItem>> headers = new List<KeyValuePair<Button, TabViewItem>>();
        private TabViewItem selected;

        public TabView()
        {
            TabItems.CollectionChanged += OnTabItemsChanged;
            Content = new StackLayout { Spacing = 0, Children = { strip, pages } };
        }

        public ObservableCollection<TabViewItem> TabItems { get; } = new ObservableCollection<TabViewItem>();

        public TabStripPlacement TabStripPlacement
        {
            get => (TabStripPlacement)GetValue(TabStripPlacementProperty);
            set => SetValue(TabStripPlacementProperty, value);
        }

        public Color TabStripBackgroundColor
        {
            get => (Color)GetValue(TabStripBackgroundColorProperty);
            set => SetValue(TabStripBackgroundColorProperty, value);
        }

        public double TabStripHeight
        {
            get => (double)GetValue(TabStripHeightProperty);
            set => SetValue(TabStripHeightProperty, value);
        }

        public Color TabIndicatorColor
        {
            get => (Color)GetValue(TabIndicatorColorProperty);
            set => SetValue(TabIndicatorColorProperty, value);
        }

        public TabIndicatorPlacement TabIndicatorPlacement
        {
            get => (TabIndicatorPlacement)GetValue(TabIndicatorPlacementProperty);
            set => SetValue(TabIndicatorPlacementProperty, value);
        }

        private void OnTabItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (var header in headers)
                header.Value.PropertyChanged -= OnItemPropertyChanged;
            headers.Clear();
            strip.Children.Clear();
            pages.Children.Clear();

            foreach (var item in TabItems)
            {
                var header = new Button();
                header.Clicked += (s, a) => Select(item);
                item.PropertyChanged += OnItemPropertyChanged;
                headers.Add(new KeyValuePair<Button, TabViewItem>(header, item));
                strip.Children.Add(header);
                pages.Children.Add(item);
            }

            Select(TabItems.Contains(selected) ? selected : TabItems.FirstOrDefault());
        }

        private static readonly string[] HeaderProperties =
        {
            nameof(TabViewItem.Text), nameof(TabViewItem.Icon), nameof(TabViewItem.FontFamily),
            nameof(TabViewItem.TextColor), nameof(TabViewItem.TextColorSelected), nameof(TabViewItem.FontSize),
            nameof(TabViewItem.FontSizeSelected), nameof(TabViewItem.FontAttributesSelected)
        };

        // A header follows its item's header properties when they change later.
        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (HeaderProperties.Contains(e.PropertyName))
                Select(selected);
        }

        private void Select(TabViewItem item)
        {
            selected = item;
            foreach (var pair in headers)
            {
                var header = pair.Key;
                var tab = pair.Value;
                var isSelected = tab == selected;
                tab.IsVisible = isSelected;
                header.Text = tab.Text;
                header.ImageSource = tab.Icon;
                header.FontFamily = tab.FontFamily;
                header.TextColor = isSelected ? tab.TextColorSelected : tab.TextColor;
                header.FontAttributes = isSelected ? tab.FontAttributesSelected : FontAttributes.None;
                var size = isSelected ? tab.FontSizeSelected : tab.FontSize;
                if (size > 0)
                    header.FontSize = size;
                else
                    header.ClearValue(Button.FontSizeProperty);
            }
        }
    }
}
