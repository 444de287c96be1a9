/*
 * Gathers summary counts for two teams, a collection of polling-station team view models and a
 * list of team choices for one screen; validation always returns an empty string.
 */
using Welritec.WE.Apps.Common.ViewModels.PollingStations;
using Welritec.WE.Common.Models;
using System.Collections.ObjectModel;

namespace Welritec.WE.Apps.Common.Models.Teams
{
    public class PositionsModel : BaseModel
    {
        /// <summary>
        /// Both summaries go through SetProperty, so only swapping a whole TeamSummaryModel can be
        /// reported; changing its counts in place cannot, since TeamSummaryModel has plain
        /// auto-properties.
        /// </summary>
        private TeamSummaryModel _pdTeamSummary;
        private TeamSummaryModel _psTeamSummary;
        private ObservableCollection<TeamViewModel> _pollingStations;

        ObservableCollection<SelectedListItemModel> _pdTeamsList;

        public TeamSummaryModel PdTeamSummary
        {
            get => _pdTeamSummary;
            set => SetProperty(ref _pdTeamSummary, value);
        }

        public TeamSummaryModel PsTeamSummary
        {
            get => _psTeamSummary;
            set => SetProperty(ref _psTeamSummary, value);
        }

        /// <summary>
        /// Both collection setters call OnPropertyChanged on every assignment, including
        /// reassignment of the same instance.
        /// </summary>
        public ObservableCollection<TeamViewModel> PollingStations
        {
            get => _pollingStations;
            set
            {
                _pollingStations = value;
                OnPropertyChanged(nameof(PollingStations));
            }
        }

        public ObservableCollection<SelectedListItemModel> PdTeamsList
        {
            get => _pdTeamsList;
            set
            {
                _pdTeamsList = value;
                OnPropertyChanged(nameof(PdTeamsList));
            }
        }


        public override string GetValidationErrors()
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Plain record of a team's id, name and four member counts; nothing here derives one count
    /// from the others or checks that they agree.
    /// </summary>
    public class TeamSummaryModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int TotalMembers { get; set; }
        public int AppointedMembers { get; set; }
        public int VacantPositions { get; set; }
        public int AppliedMembers { get; set; }
    }
}
