using System.Collections.Generic;
using System.Threading.Tasks;
using Welritec.WE.Apps.Common.Helpers.REST;
using Welritec.WE.Common.DTOs;
using Welritec.WE.Common.DTOs.Teams;
using Welritec.WE.Common.Enums;
using Welritec.WE.Common.Features.Team;
using Welritec.WE.Common.Features.Team.DTOs;

namespace Welritec.WE.Apps.Common.Services.Features.Teams
{
    /// <summary>
    /// ITeamService over the server's team endpoints.
    /// </summary>
    public class TeamService : ITeamService
    {
        public Task<int> ApplyToJoinTeam(TeamsDto viewModel)
        {
            return RestHelper.Post<int>(Constants.Teams.APPLYTOJOINTEAM, viewModel);
        }

        public Task<int> AppointAppliedMemberToPosition(TeamsDto viewModel)
        {
            return RestHelper.Post<int>(Constants.Teams.APPOINTAPPLIEDMEMBERTOPOSITION, viewModel);
        }

        public Task<List<SelectedListItemDto>> GetEvents(string electionTitle = null)
        {
            return RestHelper.GetFromJsonAsync<List<SelectedListItemDto>>(Constants.Teams.GETEVENTS + RestHelper.Query(new { electionTitle }));
        }

        public Task<List<SelectedListItemDto>> GetTeams(int eventId, string searchKey = null)
        {
            return RestHelper.GetFromJsonAsync<List<SelectedListItemDto>>(Constants.Teams.GETTEAMS + RestHelper.Query(new { eventId, searchKey }));
        }

        public Task<List<TeamsDto>> GetMyTeams()
        {
            return RestHelper.GetFromJsonAsync<List<TeamsDto>>(Constants.Teams.GETMYTEAMS);
        }

        public Task<List<TeamPositionDto>> GetAppointedMembersOfTeam(int teamId)
        {
            return RestHelper.GetFromJsonAsync<List<TeamPositionDto>>(Constants.Teams.GETAPPOINTEDMEMBERSOFTEAM + RestHelper.Query(new { teamId }));
        }

        public Task<List<VoterSearchDto>> SearchPeople(string searchKey)
        {
            return RestHelper.GetFromJsonAsync<List<VoterSearchDto>>(Constants.Teams.SEARCHPEOPLE + RestHelper.Query(new { searchKey }));
        }

        public Task<int> AppointSearchedPerson(PersonPositionDto viewModel)
        {
            return RestHelper.Post<int>(Constants.Teams.APPOINTSEARCHEDPERSON, viewModel);
        }

        public Task<TeamsSummaryDto> GetTeamSummary(int psTeamId, PartyType partyType)
        {
            return RestHelper.GetFromJsonAsync<TeamsSummaryDto>(Constants.Teams.GETTEAMSUMMARY + RestHelper.Query(new { psTeamId, partyType = (int)partyType }));
        }

        public Task<List<SelectedListItemDto>> GetAppliedMemberOfTeam(int teamId)
        {
            return RestHelper.GetFromJsonAsync<List<SelectedListItemDto>>(Constants.Teams.GETAPPLIEDMEMBEROFTEAM + RestHelper.Query(new { teamId }));
        }

        public Task<bool> IsPersonAppliedForTeam(int personId, int teamId)
        {
            return RestHelper.GetFromJsonAsync<bool>(Constants.Teams.ISPERSONAPPLIEDFORTEAM + RestHelper.Query(new { personId, teamId }));
        }

        public Task<List<TeamPositionsDto>> GetTeamPositions(int teamId)
        {
            return RestHelper.GetFromJsonAsync<List<TeamPositionsDto>>(Constants.Teams.GETTEAMPOSITIONS + RestHelper.Query(new { teamId }));
        }

        public Task<List<SelectedListItemDto>> GetPdTeamsUnderPs(int psTeamId)
        {
            return RestHelper.GetFromJsonAsync<List<SelectedListItemDto>>(Constants.Teams.GETPDTEAMSUNDERPS + RestHelper.Query(new { psTeamId }));
        }

        public Task<List<TeamPositionsDto>> GetTeamPossitionsWithAppointments(int teamId)
        {
            return RestHelper.GetFromJsonAsync<List<TeamPositionsDto>>(Constants.Teams.GETTEAMPOSSITIONSWITHAPPOINTMENTS + RestHelper.Query(new { teamId }));
        }
    }
}
