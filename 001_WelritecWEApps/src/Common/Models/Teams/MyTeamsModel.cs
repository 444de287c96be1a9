/*
 * Holds the user's team list for display together with the card chosen from it; each
 * TeamsListModel is a plain record of a team's id, names, designation, start-date text and
 * relationship status.
 */
using Welritec.WE.Common.Enums;
using Welritec.WE.Common.Models;
using System.Collections.ObjectModel;

namespace Welritec.WE.Apps.Common.Models.Teams
{
    public class MyTeamsModel : BaseModel
    {
        private ObservableCollection<TeamsListModel> _myTeams;

        /// <summary>
        /// OnPropertyChanged is called on every assignment, even of the same instance;
        /// SelectedListItem, by contrast, is a plain auto-property that raises nothing.
        /// </summary>
        public ObservableCollection<TeamsListModel> MyTeams
        {
            get => _myTeams;
            set
            {
                _myTeams = value;
                OnPropertyChanged(nameof(MyTeams));
            }
        }

        /// <summary>
        /// The team card selected on My Teams.
        /// </summary>
        public TeamsListModel SelectedListItem { get; set; }

        public override string GetValidationErrors()
        {
            return string.Empty;
        }
    }

    public class TeamsListModel
    {
        public int TeamId { get; set; }
        public RelationshipStatus RelationshipStatus { get; set; }
        public bool CanManageThisTeam { get; set; }
        public string Designation { get; set; }
        public string TeamName { get; set; }
        public string ParentTeamName { get; set; }
        public string FromDateStr { get; set; }
        public string RelationshipStatusUrdu { get; set; }
    }
}
