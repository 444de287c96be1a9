using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Teams.TeamTabItems
{
    /// <summary>
    /// Hosts the team tab items (new member, team members, vacant positions) in one TabView.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeamTabsPage : ContentPage
    {
        public TeamTabsPage()
        {
            InitializeComponent();
        }
    }
}
