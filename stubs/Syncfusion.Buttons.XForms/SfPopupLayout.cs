// Stands in for the Syncfusion popup NewMemberTabItem uses through
// Syncfusion.XForms.Buttons.PopupLayout (paid, not served here): a plain ContentView that Show()
// puts, holding its Source view at its requested size, on a modal page of its own. The back
// button closes it when HideOnBackButton is set.
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons.PopupLayout
{
    public enum PopupPosition
    {
        Top
    }

    public class SfPopupLayout : ContentView
    {
        public View Source { get; set; }
        public PopupPosition PopupPosition { get; set; }
        public bool HideOnBackButton { get; set; }

        public void Show()
        {
            Content = Source;
            if (PopupPosition == PopupPosition.Top)
                VerticalOptions = LayoutOptions.Start;
            Application.Current.MainPage.Navigation.PushModalAsync(new PopupPage(this));
        }

        private class PopupPage : ContentPage
        {
            private readonly SfPopupLayout popup;

            public PopupPage(SfPopupLayout popup)
            {
                this.popup = popup;
                Content = popup;
            }

            protected override bool OnBackButtonPressed()
            {
                if (popup.HideOnBackButton)
                    Navigation.PopModalAsync();
                return true;
            }
        }
    }
}
