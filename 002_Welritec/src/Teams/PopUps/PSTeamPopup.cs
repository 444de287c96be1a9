using Xamarin.Forms;

namespace Teams.PopUps
{
    /// <summary>
    /// The view the new-member tab's team popup holds.
    /// </summary>
    public class PSTeamPopup : ContentView
    {
    }
}
