/*
 * Team workflows for an event: listing events and teams, applying to join a team, and appointing
 * applied or searched people to positions. They also read a team's members, applicants, positions
 * and summary. All members are asynchronous.
 */
using Welritec.WE.Common.DTOs;
using Welritec.WE.Common.DTOs.Teams;
using Welritec.WE.Common.Enums;
using Welritec.WE.Common.Features.Team.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Welritec.WE.Common.Features.Team
{
    public interface ITeamService
    {
        Task<int> ApplyToJoinTeam(TeamsDto viewModel);
       Task<int> AppointAppliedMemberToPosition(TeamsDto viewModel);
        /// <summary>
        /// Both electionTitle here and searchKey in GetTeams default to null, so callers may omit
        /// them.
        /// </summary>
        Task<List<SelectedListItemDto>> GetEvents(string electionTitle=null);
        Task<List<SelectedListItemDto>> GetTeams(int eventId, string searchKey = null);
        Task<List<TeamsDto>> GetMyTeams();
        Task<List<TeamPositionDto>> GetAppointedMembersOfTeam(int teamId);
        Task<List<VoterSearchDto>> SearchPeople(string searchKey);
        Task<int> AppointSearchedPerson(PersonPositionDto viewModel);
        /// <summary>
        /// Takes a PartyType flag value, such as PollingStationTeam, alongside the team id.
        /// </summary>
        Task<TeamsSummaryDto> GetTeamSummary(int psTeamId, PartyType partyType);
        Task<List<SelectedListItemDto>> GetAppliedMemberOfTeam(int teamId);
        Task<bool> IsPersonAppliedForTeam(int personId, int teamId);
        Task<List<TeamPositionsDto>> GetTeamPositions(int teamId);
        Task<List<SelectedListItemDto>> GetPdTeamsUnderPs(int psTeamId);
        Task<List<TeamPositionsDto>> GetTeamPossitionsWithAppointments(int teamId);
    }
}
