// Stands in for Syncfusion's WaterfallSeries (paid, not served here): the series settings
// VoterCard.xaml sets, kept as bindable properties; the plain chart does not draw them.
using Xamarin.Forms;

namespace Syncfusion.SfChart.XForms
{
    public enum ChartLabelPosition
    {
        Outer
    }

    /// <summary>
    /// Syncfusion's WaterfallSeries is a chart series. This one is only a BindableObject holding
    /// values.
    /// </summary>
    public class WaterfallSeries : BindableObject
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(object), typeof(WaterfallSeries), null);

        public static readonly BindableProperty XBindingPathProperty =
            BindableProperty.Create(nameof(XBindingPath), typeof(string), typeof(WaterfallSeries), null);

        public static readonly BindableProperty YBindingPathProperty =
            BindableProperty.Create(nameof(YBindingPath), typeof(string), typeof(WaterfallSeries), null);

        public static readonly BindableProperty LabelProperty =
            BindableProperty.Create(nameof(Label), typeof(string), typeof(WaterfallSeries), null);

        public static readonly BindableProperty EntryFillColorProperty =
            BindableProperty.Create(nameof(EntryFillColor), typeof(Color), typeof(WaterfallSeries), Color.Default);

        public static readonly BindableProperty ExitFillColorProperty =
            BindableProperty.Create(nameof(ExitFillColor), typeof(Color), typeof(WaterfallSeries), Color.Default);

        public static readonly BindableProperty TotalFillColorProperty =
            BindableProperty.Create(nameof(TotalFillColor), typeof(Color), typeof(WaterfallSeries), Color.Default);

        public static readonly BindableProperty EntryLabelPositionProperty =
            BindableProperty.Create(nameof(EntryLabelPosition), typeof(ChartLabelPosition), typeof(WaterfallSeries), ChartLabelPosition.Outer);

        public object ItemsSource
        {
            get => GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public string XBindingPath
        {
            get => (string)GetValue(XBindingPathProperty);
            set => SetValue(XBindingPathProperty, value);
        }

        public string YBindingPath
        {
            get => (string)GetValue(YBindingPathProperty);
            set => SetValue(YBindingPathProperty, value);
        }

        public string Label
        {
            get => (string)GetValue(LabelProperty);
            set => SetValue(LabelProperty, value);
        }

        public Color EntryFillColor
        {
            get => (Color)GetValue(EntryFillColorProperty);
            set => SetValue(EntryFillColorProperty, value);
        }

        public Color ExitFillColor
        {
            get => (Color)GetValue(ExitFillColorProperty);
            set => SetValue(ExitFillColorProperty, value);
        }

        public Color TotalFillColor
        {
            get => (Color)GetValue(TotalFillColorProperty);
            set => SetValue(TotalFillColorProperty, value);
        }

        public ChartLabelPosition EntryLabelPosition
        {
            get => (ChartLabelPosition)GetValue(EntryLabelPositionProperty);
            set => SetValue(EntryLabelPositionProperty, value);
        }
    }
}
