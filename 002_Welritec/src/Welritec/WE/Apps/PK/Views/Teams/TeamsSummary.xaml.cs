/*
 * Loads a polling-station team's summary, its positions and the PD teams under it each time the
 * page appears, and assigns the results to properties under M for the XAML to show. Positions are
 * reduced to one row per polling-station code. Selecting a station row or a PD team pushes a
 * detail page, passing on the station code or team id. IsBusy is held true while loading and is
 * cleared even when a call fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welritec.WE.Apps.Common.Models.Teams;
using Welritec.WE.Apps.Common.ViewModels.PollingStations;
using Welritec.WE.Common.Enums;
using Welritec.WE.Common.Features.Team.DTOs;
using Welritec.WE.Common.DTOs.Teams;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WebConstants = Welritec.WE.Web.Common.Constants;

namespace Welritec.WE.Apps.PK.Views.Teams
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeamsSummary : TeamsSummaryViewModel
    {
        #region Properties

        /// <summary>
        /// Id used for all three API calls and passed to TeamPositions; the parameterless
        /// constructor leaves it 0.
        /// </summary>
        public int TeamId { get; set; }
        /// <summary>
        /// Raw position rows from the last load, before filtering and grouping.
        /// </summary>
        public List<TeamPositionsDto> PositionsDto { get; set; }

        #endregion

        #region Constructors

        public TeamsSummary()
        {
            // The page is its own binding source, set before InitializeComponent so XAML bindings
            // resolve against this page and its inherited view model properties.
            BindingContext = this;
            InitializeComponent();
        }

        public TeamsSummary(int teamId)
        {
            BindingContext = this;
            TeamId = teamId;
            InitializeComponent();
        }

        #endregion

        #region Lifecycle hooks

        /// <summary>
        /// An async void hook, so failures cannot reach the caller; the catch turns them into an
        /// alert. base.OnAppearing runs only after loading ends.
        /// </summary>
        protected override async void OnAppearing()
        {
            try
            {
                IsBusy = true;

                #region Get Team Summary

                // On a null result PsTeamSummary is not replaced and keeps whatever it held
                // before.
                var team = await ApiService.GetTeamSummary(TeamId, PartyType.PollingStationTeam);

                if (team != null)
                {
                    M.PsTeamSummary = new TeamSummaryModel
                    {
                        Id = team.Id,
                        Name = team.Name,
                        TotalMembers = team.TotalMembers,
                        VacantPositions = team.VacantPositions,
                        AppliedMembers = team.AppliedMembers
                    };
                }

                #endregion

                #region Get Team Positions

                // Reset before fetching, so a failing call leaves an empty station list rather
                // than stale rows.
                M.PollingStations = new System.Collections.ObjectModel.ObservableCollection<TeamViewModel>();
                // A null result makes the LINQ query below throw, which the catch reports as an
                // alert.
                PositionsDto = await ApiService.GetTeamPositions(TeamId);

                #region Polling Stations

                // Both coordinator templates are dropped before grouping, so such a row never stands
                // for its code; each remaining code keeps only its first row.
                var stationsData = PositionsDto
                    .Where(x => x.PositionTemplateId != WebConstants.__psCampainCoordinator && x.PositionTemplateId != WebConstants.PSCoordinatorId)
                    .GroupBy(x => x.PollinStationCode)
                    .Select(x => x.First());

                // The query is deferred, so Count() and the foreach each enumerate it. Rows A
                // (coordinator), A (member) and B yield two entries: the A member and B.
                if (stationsData != null && stationsData != null && stationsData.Count() > 0)
                {
                    foreach (var po in stationsData)
                    {
                        // Each row is copied field by field into a TeamViewModel.
                        M.PollingStations.Add(new TeamViewModel
                        {
                            TeamId = po.TeamId,
                            TeamName = po.TeamName,
                            PositionId = po.PositionId,
                            AppointmentDate = po.AppointmentDate,
                            CNIC = po.CNIC,
                            PollingStationName = po.PollingStationName ?? po.PollinStationCode,
                            PollinStationCode = po.PollinStationCode,
                            Id = po.Id,
                            ImageDpUri = po.ImageDpUri,
                            MemberId = po.MemberId,
                            MemberName = po.MemberName,
                            Phno = po.Phno,
                            PositionName = po.PositionName,
                            PositionTemplateId = po.PositionTemplateId,
                            PositionTemplateName = po.PositionTemplateName,
                            PositionType = po.PositionType,
                            VoterId = po.VoterId
                        });
                    }
                }

                #endregion

                // Fetched after the station list, so a failure here keeps the stations already
                // added.
                var pdTeams = await ApiService.GetPdTeamsUnderPs(TeamId);
                // Replaced on each load, so an empty result clears the previous list.
                M.PdTeamsList = new System.Collections.ObjectModel.ObservableCollection<Welritec.WE.Apps.Common.Models.SelectedListItemModel>();
                if (pdTeams != null && pdTeams.Any())
                {
                    foreach (var item in pdTeams)
                        M.PdTeamsList.Add(new Welritec.WE.Apps.Common.Models.SelectedListItemModel(item.IntValue ?? default(int), item.Text));
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Shows only the exception message; steps after the failing call are skipped.
                await DisplayAlert("Error", ex.Message, "Ok");
            }
            finally
            {
                base.OnAppearing();
                IsBusy = false;
            }
        }

        #endregion

        #region Events

        async void OnTeamClick(object sender, EventArgs e)
        {
        }

        async void PollingStationsList_SelectionChanged(System.Object sender, Xamarin.Forms.SelectionChangedEventArgs e)
        {
            // A selected item that is not a TeamViewModel gives a null code but still navigates.
            string pscode = (e.CurrentSelection.FirstOrDefault() as TeamViewModel)?.PollinStationCode;
            // A cleared selection does nothing.
            if (e.CurrentSelection.FirstOrDefault() == null)
                return;

            // The station code and this team's id select the positions to show.
            await Navigation.PushAsync(new TeamPositions(pscode, TeamId));
        }

        async void PdTeamsCollectionView_SelectionChanged(System.Object sender, Xamarin.Forms.SelectionChangedEventArgs e)
        {
            // Null both for a cleared selection and for an item whose IntValue is null.
            var teamId = (e.CurrentSelection.FirstOrDefault() as Welritec.WE.Apps.Common.Models.SelectedListItemModel)?.IntValue;
            // A cleared selection does nothing.
            if (teamId == null)
                return;
            // The fallback to 0 is never taken, because null returned above.
            await Navigation.PushAsync(new PdTeam(teamId ?? default(int)));
        }

        #endregion
    }
}
