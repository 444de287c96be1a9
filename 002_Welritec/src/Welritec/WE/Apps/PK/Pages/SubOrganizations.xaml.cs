/*
 * Shows up to eight sub-organization names on eight fixed buttons under a heading, filled from a
 * list passed in or fetched from the REST service, and opens the Complaints page for the tapped
 * button. The heading and button texts are the only state the handlers read, so a button's label
 * at tap time decides the path passed on.
 */
using Welritec.WE.Apps.Common;
using Welritec.WE.Apps.Common.Helpers.REST;
using Welritec.WE.Common.DTOs;
using Welritec.WE.Common.Enums;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Welritec.WE.Apps.PK.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubOrganizations : ContentPage
    {
        public List<OrganizationsDTO> SubOrganizationsDTOs { get; set; }
        public string Parameter { get; set; }
        /// <summary>
        /// The heading comes straight from the parameter; the buttons are filled only when the list
        /// has exactly eight entries, and otherwise keep the text set in XAML.
        /// </summary>
        public SubOrganizations(string parameter, List<OrganizationsDTO> subOrganizationsDTO)
        {
            InitializeComponent();
            Heading.Text = parameter;
            SubOrganizationsDTOs = subOrganizationsDTO;
            if(SubOrganizationsDTOs != null && SubOrganizationsDTOs.Count == 8)
            {
                first.Text = SubOrganizationsDTOs[0].Name;
                second.Text = SubOrganizationsDTOs[1].Name;
                third.Text = SubOrganizationsDTOs[2].Name;
                fourth.Text = SubOrganizationsDTOs[3].Name;
                fifth.Text = SubOrganizationsDTOs[4].Name;
                sixth.Text = SubOrganizationsDTOs[5].Name;
                seventh.Text = SubOrganizationsDTOs[6].Name;
                eight.Text = SubOrganizationsDTOs[7].Name;
            }
        }
        async void GetSubOrganizations_Clicked(object sender, EventArgs e)
        {
            // The enum is interpolated by name into the query string; the result replaces the
            // stored list.
            SubOrganizationsDTOs = await RestHelper.GetFromJsonAsync<List<OrganizationsDTO>>("organizations/getsuborganizations" + $"?organizationType={PartyType.Ministry}", true);
            // Any count of eight or more fills the buttons with the first eight names and ignores
            // the rest; a null or shorter result leaves the current labels as they are.
            if (SubOrganizationsDTOs != null && SubOrganizationsDTOs.Count >= 8)
            {
                first.Text = SubOrganizationsDTOs[0].Name;
                second.Text = SubOrganizationsDTOs[1].Name;
                third.Text = SubOrganizationsDTOs[2].Name;
                fourth.Text = SubOrganizationsDTOs[3].Name;
                fifth.Text = SubOrganizationsDTOs[4].Name;
                sixth.Text = SubOrganizationsDTOs[5].Name;
                seventh.Text = SubOrganizationsDTOs[6].Name;
                eight.Text = SubOrganizationsDTOs[7].Name;
            }
        }
        /// <summary>
        /// Each button handler builds the Complaints path as heading, slash, button label, so
        /// heading "A" and label "B" give "A/B".
        /// </summary>
        async void first_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Complaints($"{Heading.Text}/{first.Text}"));
        }
        async void second_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Complaints($"{Heading.Text}/{second.Text}"));
        }
        async void third_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Complaints($"{Heading.Text}/{third.Text}"));
        }
        async void fourth_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Complaints($"{Heading.Text}/{fourth.Text}"));
        }
        async void fifth_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Complaints($"{Heading.Text}/{fifth.Text}"));
        }
        async void sixth_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Complaints($"{Heading.Text}/{sixth.Text}"));
        }
        async void seventh_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Complaints($"{Heading.Text}/{seventh.Text}"));
        }
        /// <summary>
        /// The last button follows the same pattern, using the eighth name.
        /// </summary>
        async void eight_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Complaints($"{Heading.Text}/{eight.Text}"));
        }
    }
}
