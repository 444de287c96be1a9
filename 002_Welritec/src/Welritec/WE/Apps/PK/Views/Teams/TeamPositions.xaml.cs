/*
 * Fetches a team's positions from the API each time the page appears, keeps those for one polling
 * station, and splits them into appointed and vacant position lists by whether a member is
 * assigned. The constructor stores the station code and team id that OnAppearing later reads. Both
 * results are assigned as new collections to AppointedMembers and VacantPositions. Selecting an
 * item in either list opens the People page for that position, passing its position id, name, team
 * id and template id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welritec.WE.Apps.Common.Models.Teams;
using Welritec.WE.Apps.Common.ViewModels.PollingStations;
using Welritec.WE.Common.DTOs.Teams;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WebConstants = Welritec.WE.Web.Common.Constants;

namespace Welritec.WE.Apps.PK.Views.Teams
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeamPositions : PdTeamPositionsViewModel
    {
        public string PollingStationCode { get; set; }
        public int TeamId { get; set; }
        public TeamPositions(string psCode, int teamId)
        {
            // Setting the binding context before InitializeComponent lets the XAML bindings
            // resolve against this page as soon as they are created.
            BindingContext = this;
            InitializeComponent();

            PollingStationCode = psCode;
            TeamId = teamId;
            M.Title = "پولنگ سٹیشن ٹیم";
        }
        /// <summary>
        /// This runs again on every return to the page, such as coming back from People, so both
        /// lists are rebuilt from fresh API data each time.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            IsBusy = true;
            try
            {
                // The API call takes only the team id, so filtering by station happens on the
                // client below.
                List<TeamPositionsDto> teamPositions = await ApiService.GetTeamPositions(TeamId);
                List<TeamViewModel> teamMembers = new List<TeamViewModel>();
                // A blank station code leaves the list empty, so both collections below are
                // replaced by empty ones.
                if (!string.IsNullOrWhiteSpace(PollingStationCode))
                {
                    // Drops campaign-coordinator rows and rows from other stations, then keeps the
                    // first row per PositionId so each position appears once. The display name
                    // takes the code up to its first "u": name "X" with code "12u3" becomes "X
                    // 12", and a code without "u" is appended whole.
                    teamMembers = teamPositions.Where(x => x.PositionTemplateId != WebConstants.__psCampainCoordinator && x.PollinStationCode == PollingStationCode)
                        .GroupBy(x => x.PositionId).Select(x => x.First())
                        .Select(x => new TeamViewModel
                        {
                            TeamId = x.TeamId,
                            TeamName = x.TeamName,
                            PositionId = x.PositionId,
                            AppointmentDate = x.AppointmentDate,
                            CNIC = x.CNIC, PollingStationName = x.PollingStationName + " " + x.PollinStationCode?.Split("u")?.First(),
                            PollinStationCode = x.PollinStationCode,
                            Id = x.Id,
                            ImageDpUri = x.ImageDpUri,
                            MemberId = x.MemberId,
                            MemberName = x.MemberName,
                            Phno = x.Phno,
                            PositionName = x.PositionName,
                            PositionTemplateId = x.PositionTemplateId,
                            PositionTemplateName = x.PositionTemplateName,
                            PositionType = x.PositionType,
                            VoterId = x.VoterId,
                        }).ToList();
                }
                // A new collection on each load replaces the old one instead of appending to it,
                // also when no rows come back. Rows with a MemberId go here, and rows without one
                // go to the vacant tab.
                M.AppointedMembers = new System.Collections.ObjectModel.ObservableCollection<PositionModel>();
                // Only positions with a MemberId become appointed entries. A missing
                // AppointmentDate becomes the default DateTime, which formats as "01-01-0001"
                // rather than an empty string.
                if (teamMembers != null && teamMembers?.Count > 0)
                {
                    foreach (var p in teamMembers.Where(x => x.MemberId.HasValue))
                    {
                        M.AppointedMembers.Add(new PositionModel
                        {
                            CNIC = p.CNIC,
                            AppointmentDate = p.AppointmentDate.GetValueOrDefault().ToString("dd-MM-yyyy"),
                            MemberName = p.MemberName,
                            TeamId = p.TeamId,
                            PositionTemplateId = p.PositionTemplateId,
                            PostionId = p.PositionId,
                            PostionName = p.PositionName,
                            ProfilePicUri = p.ImageDpUri,
                            Phno = p.Phno
                        });
                    }
                }
                // Vacant entries carry only team and position fields, because these rows have no
                // member to show.
                M.VacantPositions = new System.Collections.ObjectModel.ObservableCollection<PositionModel>();
                if (teamMembers != null && teamMembers?.Count > 0)
                {
                    foreach (var p in teamMembers.Where(x => !x.MemberId.HasValue))
                    {
                        M.VacantPositions.Add(new PositionModel
                        {
                            TeamId = p.TeamId,
                            TeamName = p.TeamName,
                            PositionTemplateId = p.PositionTemplateId,
                            PostionId = p.PositionId,
                            PostionName = p.PositionName
                        });
                    }
                }

            }
            catch (Exception ex)
            {
                // A failure in the fetch or the mapping shows the exception message. If the fetch
                // throws, both collections keep the values from the previous load, because they
                // are only replaced after the fetch returns.
                await DisplayAlert("Message", ex.Message, "Ok");
            }
            finally
            {
                // Clearing IsBusy here releases the busy state on both success and failure, after
                // any alert is dismissed.
                IsBusy = false;
            }
        }

        /// <summary>
        /// The selection is not reset here, so the chosen item stays selected when the page is
        /// shown again.
        /// </summary>
        private async void TeamMembers_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var position = e.CurrentSelection.FirstOrDefault() as PositionModel;
            // A cleared selection does nothing.
            if (position == null)
                return;
            await Navigation.PushAsync(new People(position.PostionId, position.PostionName, position.TeamId, position.PositionTemplateId));
        }
        private async void VacantPositions_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var position = e.CurrentSelection.FirstOrDefault() as PositionModel;
            // A cleared selection is ignored here as well. Both handlers open People with the same
            // four values, whether the position is filled or vacant.
            if (position == null)
                return;
            await Navigation.PushAsync(new People(position.PostionId, position.PostionName, position.TeamId, position.PositionTemplateId));
        }
    }
}
