using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Teams.TeamTabItems
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeamMembersTabItem : TabViewItem
    {
        public TeamMembersTabItem()
        {
            // Bindings like MemberName resolve against this item itself, so it must be set before
            // InitializeComponent.
            this.BindingContext = this;
            InitializeComponent();
        }
    }
}
