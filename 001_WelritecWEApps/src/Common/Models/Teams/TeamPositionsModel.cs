/*
 * Lists a team's appointed members and vacant positions as PositionModel records under a Title;
 * PositionModel is a plain record of position, team and member details with no change
 * notification.
 */
using Welritec.WE.Common.Models;
using System.Collections.ObjectModel;

namespace Welritec.WE.Apps.Common.Models.Teams
{
    public class TeamPositionsModel : BaseModel
    {
        private ObservableCollection<PositionModel> _appointedMembers;
        private ObservableCollection<PositionModel> _vacantPositions;
        private string _title;

        /// <summary>
        /// Only AppointedMembers starts as an empty collection; VacantPositions stays null until
        /// assigned, so code reading it needs a null check.
        /// </summary>
        public TeamPositionsModel()
        {
            AppointedMembers = new ObservableCollection<PositionModel>();
        }

        /// <summary>
        /// Replacing either collection calls OnPropertyChanged each time; item adds and removes are
        /// reported by ObservableCollection.
        /// </summary>
        public ObservableCollection<PositionModel> AppointedMembers
        {
            get => _appointedMembers;
            set
            {
                _appointedMembers = value;
                OnPropertyChanged(nameof(AppointedMembers));
            }
        }

        public ObservableCollection<PositionModel> VacantPositions
        {
            get => _vacantPositions;
            set
            {
                _vacantPositions = value;
                OnPropertyChanged(nameof(VacantPositions));
            }
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public override string GetValidationErrors()
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// AppointmentDate is kept as text, so nothing here parses, compares or orders appointment
    /// dates.
    /// </summary>
    public class PositionModel
    {
        public int PostionId { get; set; }
        public int TeamId { get; set; }
        public int PositionTemplateId { get; set; }
        public string PostionName { get; set; }
        public string TeamName { get; set; }
        public int MemberId { get; set; }
        public string MemberName { get; set; }
        public string Email { get; set; }
        public string ProfilePicUri { get; set; }
        public string CNIC { get; set; }
        public string AppointmentDate { get; set; }
        public string Phno { get; set; }

    }
}
