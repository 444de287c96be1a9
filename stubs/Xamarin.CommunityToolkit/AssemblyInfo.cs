// Stands in for Xamarin.CommunityToolkit's XAML namespace: xct: in the app's XAML names the views
// in Xamarin.CommunityToolkit.UI.Views.
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.UI.Views")]
