// Stands in for Syncfusion's SfChart (paid, not served here): a plain ContentView that shows its
// Title view and keeps its Legend and Series.
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Syncfusion.SfChart.XForms
{
    public class SfChart : ContentView
    {
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(View), typeof(SfChart), null,
                propertyChanged: (b, o, n) => ((SfChart)b).Content = (View)n);

        public static readonly BindableProperty LegendProperty =
            BindableProperty.Create(nameof(Legend), typeof(ChartLegend), typeof(SfChart), null);

        public View Title
        {
            get => (View)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public ChartLegend Legend
        {
            get => (ChartLegend)GetValue(LegendProperty);
            set => SetValue(LegendProperty, value);
        }

        public ObservableCollection<WaterfallSeries> Series { get; } = new ObservableCollection<WaterfallSeries>();
    }
}
