/*
 * Shows eight buttons captioned with congregation names fetched over REST, and opens a
 * sub-organization page for the one tapped. Each appearance of the page, and the refresh button,
 * fetches the list into organizationsDTOs and sets the captions only when exactly eight entries
 * arrive. Each tap handler reads the entry at its fixed index, fetches that entry's
 * sub-organizations by id, and pushes SubOrganizations with the caption and the result. The shared
 * list links fetching and tapping: handlers act only while it holds exactly eight entries.
 */
using Welritec.WE.Apps.Common.Helpers.REST;
using Welritec.WE.Common.DTOs;
using Welritec.WE.Common.Enums;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Welritec.WE.Apps.PK.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Organizations : ContentPage
    {
        /// <summary>
        /// Holds the congregation list after loading; the button handlers leave it as it is.
        /// </summary>
        public List<OrganizationsDTO> organizationsDTOs { get; set; }

        /// <summary>
        /// Only builds the XAML layout; the list and captions are filled later in OnAppearing.
        /// </summary>
        public Organizations()
        {
            InitializeComponent();
		}


        /// <summary>
        /// Runs on every appearance, including the return from SubOrganizations, so the
        /// congregation list is fetched again.
        /// </summary>
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // If the fetch throws, the field keeps whatever an earlier load stored; if it
                // returns a list, that list replaces the old one even when its size is not eight.
                organizationsDTOs = await GetOrganizations();
            }
            catch (Exception ex)
            {
                // A failed load is shown; the list and captions already there stay.
                await DisplayAlert("Error", ex.Message, "Ok");
            }

            // Eight entries map to the eight fixed buttons, index 0 to first through index 7 to
            // eight. With nine entries, no caption changes, and every tap returns at its own count
            // check, so stale captions can never open the wrong entry.
            if (organizationsDTOs is not null && organizationsDTOs.Count == 8)
            {
                first.Text = organizationsDTOs[0].Name;
                second.Text = organizationsDTOs[1].Name;
                third.Text = organizationsDTOs[2].Name;
                fourth.Text = organizationsDTOs[3].Name;
                fifth.Text = organizationsDTOs[4].Name;
                sixth.Text = organizationsDTOs[5].Name;
                seventh.Text = organizationsDTOs[6].Name;
                eight.Text = organizationsDTOs[7].Name;
            }
        }

        /// <summary>
        /// The enum in the interpolation prints as its member name, so the request path is
        /// "organizations/getorganizations?organizationType=Congregation".
        /// </summary>
        public async Task<List<OrganizationsDTO>> GetOrganizations()
        {
            return await RestHelper.GetFromJsonAsync<List<OrganizationsDTO>>("organizations/getorganizations" + $"?organizationType={PartyType.Congregation}", true);           
        }

        /// <summary>
        /// Refresh button: repeats the fetch and caption fill that OnAppearing does, over the same
        /// shared field.
        /// </summary>
        private async void GetOrganizations_Clicked(object sender, EventArgs e)
        {
            organizationsDTOs = await RestHelper.GetFromJsonAsync<List<OrganizationsDTO>>("organizations/getorganizations" + $"?organizationType={PartyType.Congregation}", true);
            if (organizationsDTOs is not null && organizationsDTOs.Count == 8)
            {
                first.Text = organizationsDTOs[0].Name;
                second.Text = organizationsDTOs[1].Name;
                third.Text = organizationsDTOs[2].Name;
                fourth.Text = organizationsDTOs[3].Name;
                fifth.Text = organizationsDTOs[4].Name;
                sixth.Text = organizationsDTOs[5].Name;
                seventh.Text = organizationsDTOs[6].Name;
                eight.Text = organizationsDTOs[7].Name;
            }
        }

        /// <summary>
        /// Each handler loads the sub-organizations of the tapped entry and passes them with the
        /// button's caption as the name for the next page, or shows why the load failed. The index
        /// used must match the button's position as assigned in OnAppearing; until those eight are
        /// loaded, a tap does nothing.
        /// </summary>
        private async void first_Clicked(object sender, EventArgs e)
        {
            // Null and any count other than eight both fail this check, so a tap before a good
            // load is ignored.
            if (organizationsDTOs?.Count != 8) return;
            try
            {
                // A null entry at this index puts nothing after "organizationId=" in the query,
                // since a null interpolates as an empty string.
                var subOrganizationsDTOs = await RestHelper.GetFromJsonAsync<List<OrganizationsDTO>>("organizations/getsuborganizations" + $"?organizationId={this.organizationsDTOs[0]?.OrganizationId}", true);
                // The caption matches entry 0 because captions and list are only ever changed
                // together while the list holds eight entries.
                await this.Navigation.PushAsync(new SubOrganizations(first.Text, subOrganizationsDTOs));
            }
            catch (Exception ex) { await DisplayAlert("Error", ex.Message, "Ok"); }
        }

        private async void second_Clicked(object sender, EventArgs e)
        {
            // Same guard as first_Clicked; index 1 pairs with the second button.
            if (organizationsDTOs?.Count != 8) return;
            try
            {
                // Sub-organizations of entry 1.
                var subOrganizationsDTOs = await RestHelper.GetFromJsonAsync<List<OrganizationsDTO>>("organizations/getsuborganizations" + $"?organizationId={this.organizationsDTOs[1]?.OrganizationId}", true);
                await this.Navigation.PushAsync(new SubOrganizations(second.Text, subOrganizationsDTOs));
            }
            catch (Exception ex) { await DisplayAlert("Error", ex.Message, "Ok"); }
        }

        private async void third_Clicked(object sender, EventArgs e)
        {
            // Index 2 pairs with the third button.
            if (organizationsDTOs?.Count != 8) return;
            try
            {
                var subOrganizationsDTOs = await RestHelper.GetFromJsonAsync<List<OrganizationsDTO>>("organizations/getsuborganizations" + $"?organizationId={this.organizationsDTOs[2]?.OrganizationId}", true);
                await this.Navigation.PushAsync(new SubOrganizations(third.Text, subOrganizationsDTOs));
            }
            catch (Exception ex) { await DisplayAlert("Error", ex.Message, "Ok"); }
        }

        private async void fourth_Clicked(object sender, EventArgs e)
        {
            // Index 3 pairs with the fourth button.
            if (organizationsDTOs?.Count != 8) return;
            try
            {
                var subOrganizationsDTOs = await RestHelper.GetFromJsonAsync<List<OrganizationsDTO>>("organizations/getsuborganizations" + $"?organizationId={this.organizationsDTOs[3]?.OrganizationId}", true);
                await this.Navigation.PushAsync(new SubOrganizations(fourth.Text, subOrganizationsDTOs));
            }
            catch (Exception ex) { await DisplayAlert("Error", ex.Message, "Ok"); }
        }

        private async void fifth_Clicked(object sender, EventArgs e)
        {
            // Index 4 pairs with the fifth button.
            if (organizationsDTOs?.Count != 8) return;
            try
            {
                var subOrganizationsDTOs = await RestHelper.GetFromJsonAsync<List<OrganizationsDTO>>("organizations/getsuborganizations" + $"?organizationId={this.organizationsDTOs[4]?.OrganizationId}", true);
                await this.Navigation.PushAsync(new SubOrganizations(fifth.Text, subOrganizationsDTOs));
            }
            catch (Exception ex) { await DisplayAlert("Error", ex.Message, "Ok"); }
        }

        private async void sixth_Clicked(object sender, EventArgs e)
        {
            // Index 5 pairs with the sixth button.
            if (organizationsDTOs?.Count != 8) return;
            try
            {
                var subOrganizationsDTOs = await RestHelper.GetFromJsonAsync<List<OrganizationsDTO>>("organizations/getsuborganizations" + $"?organizationId={this.organizationsDTOs[5]?.OrganizationId}", true);
                await this.Navigation.PushAsync(new SubOrganizations(sixth.Text, subOrganizationsDTOs));
            }
            catch (Exception ex) { await DisplayAlert("Error", ex.Message, "Ok"); }
        }

        private async void seventh_Clicked(object sender, EventArgs e)
        {
            // Index 6 pairs with the seventh button.
            if (organizationsDTOs?.Count != 8) return;
            try
            {
                var subOrganizationsDTOs = await RestHelper.GetFromJsonAsync<List<OrganizationsDTO>>("organizations/getsuborganizations" + $"?organizationId={this.organizationsDTOs[6]?.OrganizationId}", true);
                await this.Navigation.PushAsync(new SubOrganizations(seventh.Text, subOrganizationsDTOs));
            }
            catch (Exception ex) { await DisplayAlert("Error", ex.Message, "Ok"); }
        }

        private async void eight_Clicked(object sender, EventArgs e)
        {
            // Index 7, the last entry, pairs with the button named eight.
            if (organizationsDTOs?.Count != 8) return;
            try
            {
                var subOrganizationsDTOs = await RestHelper.GetFromJsonAsync<List<OrganizationsDTO>>("organizations/getsuborganizations" + $"?organizationId={this.organizationsDTOs[7]?.OrganizationId}", true);
                // A failure in the fetch or the navigation here lands in the catch below and shows
                // its message in an alert.
                await this.Navigation.PushAsync(new SubOrganizations(eight.Text, subOrganizationsDTOs));
            }
            catch (Exception ex) { await DisplayAlert("Error", ex.Message, "Ok"); }
        }
    }
}
