/*
 * Code-behind for a XAML page whose handlers open a new appointment popup or pass a tap to the
 * page's back-button handling.
 */
using System;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Teams.TeamTabItems
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppointTeamMember : ContentPage
    {
        public AppointTeamMember()
        {
            InitializeComponent();
        }

        private void OnAppointClicked(object sender, EventArgs e)
        {
            // Each click builds a new popup instance.
            Navigation.ShowPopup(new AppointmentPopup());
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // The bool result is ignored.
            this.OnBackButtonPressed();
        }
    }
}
