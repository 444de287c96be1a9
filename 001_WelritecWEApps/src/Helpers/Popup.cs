using Welritec.WE.Apps.Extension;
using Welritec.WE.Apps.Helpers.REST;
using Xamarin.Forms;

namespace Welritec.WE.Apps.Helpers
{
    public class Popup
    {
        private Popup()
        {
        }

        public static void Show(string message, string title = "WinElection")
        {
            // Does nothing when there is no main page. The alert is not awaited, so Show returns
            // before it is dismissed.
            Xamarin.Forms.Application.Current.MainPage?.DisplayAlert(title, message, "OK");
        }

        public static void Show<T>(ApiResult<T> api, string title = "SCMS")
        {
        }
    }
}
