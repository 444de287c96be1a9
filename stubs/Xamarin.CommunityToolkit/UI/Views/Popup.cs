// Stands in for Xamarin.CommunityToolkit's Popup: a plain ContentView whose Size becomes its
// requested width and height. Navigation.ShowPopup shows it.
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    public class Popup : ContentView
    {
        public static readonly BindableProperty SizeProperty =
            BindableProperty.Create(nameof(Size), typeof(Size), typeof(Popup), default(Size),
                propertyChanged: (b, o, n) =>
                {
                    var popup = (Popup)b;
                    popup.WidthRequest = ((Size)n).Width;
                    popup.HeightRequest = ((Size)n).Height;
                });

        public Size Size
        {
            get => (Size)GetValue(SizeProperty);
            set => SetValue(SizeProperty, value);
        }
    }
}
