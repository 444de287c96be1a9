/*
 * Loads one team's positions when the page appears and shows the campaign coordinator's post in
 * one of two cards, vacant or appointed. Every other position is grouped so that each polling
 * station is listed once. All results come from a single GetTeamPositions call keyed by TeamId.
 * Tapping the coordinator card pushes People for that post. Selecting a station pushes
 * TeamPositions for its station code and the same TeamId.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Welritec.WE.Apps.Common.Models.Teams;
using Welritec.WE.Common.DTOs.Teams;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WebConstants = Welritec.WE.Web.Common.Constants;

namespace Welritec.WE.Apps.PK.Views.Teams
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PsTeam : PsTeamViewModel
    {
        public int TeamId { get; set; }
        /// <summary>
        /// Holds the rows from the latest load; each appearance replaces it.
        /// </summary>
        public List<TeamPositionsDto> PositionsDto { get; set; }

        public PsTeam(int teamId)
        {
            // The page binds to itself, so XAML bindings such as TapCommand resolve against its
            // own members.
            BindingContext = this;
            TeamId = teamId;
            InitializeComponent();
        }

        /// <summary>
        /// Runs on every appearance, so both cards are hidden first; otherwise a card from an
        /// earlier load could stay visible after the post changes.
        /// </summary>
        protected override async void OnAppearing()
        {
            AppointedCoordinatorLayout.IsVisible = false;
            VacantCoordinatorLayout.IsVisible = false;
            IsBusy = true;
            try
            {
                // A fresh collection per load keeps stations from piling up across appearances.
                M.PollingStations = new ObservableCollection<Apps.Common.ViewModels.PollingStations.TeamViewModel>();
                PositionsDto = await ApiService.GetTeamPositions(TeamId);
                // The campaign coordinator's post fills the coordinator card. It is also excluded
                // from the station list below.
                var result = PositionsDto.FirstOrDefault(x => x.PositionTemplateId == WebConstants.__psCampainCoordinator);

                // With no coordinator post, both cards stay hidden and
                // M.PollingLocationCoordinator keeps its earlier value; the else below pairs with
                // the MemberId test, not with this one.
                if (result != null)
                if (result.MemberId == null)
                {
                    // A null MemberId marks the post as unfilled, so only position fields are
                    // copied.
                    VacantCoordinatorLayout.IsVisible = true;
                    M.PollingLocationCoordinator = new PositionModel
                    {
                        PostionId = result.PositionId,
                        PostionName = result.PositionName,
                        TeamId = result.TeamId,
                        PositionTemplateId = result.PositionTemplateId,
                    };
                }
                else
                {
                    // The branch requires a MemberId, so the ?? 0 fallback is not reached. A
                    // missing AppointmentDate becomes DateTime's default and shows as 01-01-0001.
                    AppointedCoordinatorLayout.IsVisible = true;
                    M.PollingLocationCoordinator = new PositionModel
                    {
                        MemberId = result.MemberId ?? 0,
                        ProfilePicUri = result.ImageDpUri,
                        MemberName = result.MemberName,
                        PostionId = result.PositionId,
                        PostionName = result.PositionName,
                        TeamId = result.TeamId,
                        PositionTemplateId = result.PositionTemplateId,
                        CNIC = result.CNIC,
                        Phno = result.Phno,
                        AppointmentDate = result.AppointmentDate.GetValueOrDefault().ToString("dd-MM-yyyy"),
                    };
                }


                // Grouping by station code and keeping the first row lists each station once,
                // whatever number of positions it has. PSCoordinatorId rows are dropped first,
                // so such a row never stands for its station.
                var stationRows = PositionsDto.Where(x => x.PositionTemplateId != WebConstants.__psCampainCoordinator && x.PositionTemplateId != WebConstants.PSCoordinatorId).GroupBy(x => x.PollinStationCode).Select(x => x.First());

                if (stationRows != null)
                    if (stationRows != null && stationRows.Count() > 0)
                        foreach (var res in stationRows)
                        {
                            // The station name falls back to its code: a null name with code 12
                            // shows 12.
                            M.PollingStations.Add(new Apps.Common.ViewModels.PollingStations.TeamViewModel
                            {
                                TeamId = res.TeamId,
                                TeamName = res.TeamName,
                                PositionId = res.PositionId,
                                AppointmentDate = res.AppointmentDate,
                                CNIC = res.CNIC,
                                PollingStationName = res.PollingStationName ?? res.PollinStationCode,
                                PollinStationCode = res.PollinStationCode,
                                Id = res.Id,
                                ImageDpUri = res.ImageDpUri,
                                MemberId = res.MemberId,
                                MemberName = res.MemberName,
                                Phno = res.Phno,
                                PositionName = res.PositionName,
                                PositionTemplateId = res.PositionTemplateId,
                                PositionTemplateName = res.PositionTemplateName,
                                PositionType = res.PositionType,
                                VoterId = res.VoterId
                            });
                        }
            }
            catch (Exception ex)
            {
                // Any failure in loading or mapping ends in an alert instead of escaping the async
                // void method. Whatever was set before the failure stays on screen.
                await DisplayAlert("Error", ex.Message, "Ok");
            }
            // These follow the try/catch, so the busy flag clears after both success and error.
            base.OnAppearing();
            IsBusy = false;
        }

        ICommand _tapCommand;
        /// <summary>
        /// The command is built on first access and reused afterwards.
        /// </summary>
        public ICommand TapCommand => _tapCommand ?? (_tapCommand = new Command(OnTapped));
        async void OnTapped()
        {
            // Uses the coordinator from the latest load.
            await Navigation.PushAsync(new People(M.PollingLocationCoordinator.PostionId, M.PollingLocationCoordinator.PostionName, M.PollingLocationCoordinator.TeamId, M.PollingLocationCoordinator.PositionTemplateId));
        }

        async void PollingStationsList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A selection that is not a station view model gives a null code.
            var stationCode = (e.CurrentSelection.FirstOrDefault() as Apps.Common.ViewModels.PollingStations.TeamViewModel)
                ?.PollinStationCode;
            // A cleared selection does nothing.
            if (e.CurrentSelection.FirstOrDefault() == null)
                return;
            // The page's TeamId goes with the station code, so the next page lists that station
            // within this team.
            await Navigation.PushAsync(new TeamPositions(stationCode, TeamId));
        }
    }
}
