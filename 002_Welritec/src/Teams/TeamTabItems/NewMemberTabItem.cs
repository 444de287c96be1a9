/*
 * Swaps a two-way highlight between the PD and PS team frames each time ChooseTeam runs, using one
 * flag to remember which frame is currently highlighted.
 */
using System;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Teams.TeamTabItems
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewMemberTabItem : TabViewItem
    {
        /// <summary>
        /// True means the PD frame counts as chosen, so the first ChooseTeam call highlights PS
        /// instead.
        /// </summary>
        bool isPdTeamSelected = true;

        /// <summary>
        /// The sender is ignored, so each call swaps the highlight whichever frame raised it; two
        /// calls in a row land back on PD.
        /// </summary>
        private void ChooseTeam(object sender, EventArgs e)
        {
            // ClearValues empties both team labels; choosing a team puts them back.
            PdTeamLabel.Text = "PD-Team";
            PsTeamLabel.Text = "PS-Team";

            if (isPdTeamSelected)
            {
                PdTeamFrame.BackgroundColor = Color.Silver;
                PdTeamFrame.HasShadow = false;
                PdTeamLabel.TextColor = Color.Black;
                PdTeamLabel.FontAttributes = FontAttributes.None;

                // The cast throws if the PrimaryColor resource is missing or is not a Color.
                PsTeamFrame.BackgroundColor = (Color)Application.Current.Resources["PrimaryColor"];
                PsTeamFrame.HasShadow = true;
                PsTeamLabel.TextColor = Color.White;
                PsTeamLabel.FontAttributes = FontAttributes.Bold;
            }
            else
            {
                PsTeamFrame.BackgroundColor = Color.Silver;
                PsTeamFrame.HasShadow = false;
                PsTeamLabel.TextColor = Color.Black;
                PsTeamLabel.FontAttributes = FontAttributes.None;

                PdTeamFrame.BackgroundColor = (Color)Application.Current.Resources["PrimaryColor"];
                PdTeamFrame.HasShadow = true;
                PdTeamLabel.TextColor = Color.White;
                PdTeamLabel.FontAttributes = FontAttributes.Bold;
            }

            // The flag is flipped after styling, so it again names the frame just highlighted.
            isPdTeamSelected = !isPdTeamSelected;
        }
    }
}
