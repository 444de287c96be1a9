/*
 * Tab item whose button handler opens a new AppointTeamMember page as a modal over the current
 * page.
 */
using System;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Teams.TeamTabItems
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VaccantPositionTabItem : TabViewItem
    {
        public VaccantPositionTabItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The handler is async void as event handlers must be, so exceptions from the modal push
        /// are not returned to the caller.
        /// </summary>
        private async void AppointTeamMember_Clicked(object sender, EventArgs e)
        {
            // Each click pushes a newly created page instance.
            await Navigation.PushModalAsync(new AppointTeamMember());
        }
    }
}
