// Stands in for Xamarin.CommunityToolkit's Navigation.ShowPopup: the popup is shown on a modal
// page of its own; going back closes it, as a light-dismissed popup closes.
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Extensions
{
    public static class NavigationExtensions
    {
        public static void ShowPopup(this INavigation navigation, Popup popup) =>
            navigation.PushModalAsync(new ContentPage { Content = popup });
    }
}
