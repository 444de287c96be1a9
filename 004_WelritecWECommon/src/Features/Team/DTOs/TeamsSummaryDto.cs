/*
 * One team's counts for a summary list: total members, vacant positions and applicants.
 */
namespace Welritec.WE.Common.Features.Team.DTOs
{
    public class TeamsSummaryDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int TotalMembers { get; set; }
        public int VacantPositions { get; set; }
        public int AppliedMembers { get; set; }
    }
}
