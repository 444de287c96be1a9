using System;
using Welritec.WE.Common.Enums;

namespace Welritec.WE.Common.Features.Team.DTOs
{
    /// <summary>
    /// A team as seen by one person: their status and designation in it. Also sent to apply to a
    /// team (TeamId, EventId) or to appoint an applicant (PersonId, TeamId, PositionId).
    /// </summary>
    public class TeamsDto
    {
        public int TeamId { get; set; }
        public string TeamName { get; set; }
        public string ParentTeamName { get; set; }
        public string Designation { get; set; }
        public RelationshipStatus RelationshipStatus { get; set; }
        public DateTime FromDate { get; set; }
        public bool CanManageThisTeam { get; set; }
        public int EventId { get; set; }
        public int PersonId { get; set; }
        public int PositionId { get; set; }
    }
}
