// Stands in for Syncfusion's ChartLegend (paid, not served here): the legend settings VoterCard.xaml
// sets and its ItemTapped event. The plain chart draws no legend items, so none is tapped.
using System;
using Xamarin.Forms;

namespace Syncfusion.SfChart.XForms
{
    public enum ChartLegendItemsLayout
    {
        Wrap
    }

    public enum LegendPlacement
    {
        Bottom
    }

    public class ChartLegendItemTappedEventArgs : EventArgs
    {
    }

    public class ChartLegend : BindableObject
    {
        public static readonly BindableProperty ItemsLayoutProperty =
            BindableProperty.Create(nameof(ItemsLayout), typeof(ChartLegendItemsLayout), typeof(ChartLegend), ChartLegendItemsLayout.Wrap);

        public static readonly BindableProperty DockPositionProperty =
            BindableProperty.Create(nameof(DockPosition), typeof(LegendPlacement), typeof(ChartLegend), LegendPlacement.Bottom);

        public event EventHandler<ChartLegendItemTappedEventArgs> ItemTapped;

        public ChartLegendItemsLayout ItemsLayout
        {
            get => (ChartLegendItemsLayout)GetValue(ItemsLayoutProperty);
            set => SetValue(ItemsLayoutProperty, value);
        }

        public LegendPlacement DockPosition
        {
            get => (LegendPlacement)GetValue(DockPositionProperty);
            set => SetValue(DockPositionProperty, value);
        }
    }
}
