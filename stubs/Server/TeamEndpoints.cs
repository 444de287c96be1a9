// Stand-in for the campaign server's team endpoints (ITeamService): events, teams, applying,
// positions and appointments, team summary, new members.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Welritec.WE.Common.DTOs;
using Welritec.WE.Common.DTOs.Teams;
using Welritec.WE.Common.Enums;
using Welritec.WE.Common.Features.Team.DTOs;
using Welritec.WE.Web.Common;

namespace Welritec.Stubs.Server
{
    public static class TeamEndpoints
    {
        public static void Map(RouteGroupBuilder api, Store store)
        {
            api.MapGet("teams/getevents", (string electionTitle) =>
                store.Events.Where(e => string.IsNullOrWhiteSpace(electionTitle) || e.Title.Contains(electionTitle.Trim(), StringComparison.OrdinalIgnoreCase))
                    .Select(e => new SelectedListItemDto { IntValue = e.Id, Text = e.Title })
                    .ToList());

            api.MapGet("teams/getteams", (int eventId, string searchKey) =>
                store.Teams.Where(t => t.EventId == eventId
                        && (string.IsNullOrWhiteSpace(searchKey) || t.Name.Contains(searchKey.Trim(), StringComparison.OrdinalIgnoreCase)))
                    .Select(t => new SelectedListItemDto { IntValue = t.Id, Text = t.Name })
                    .ToList());

            // The teams the user holds a position in, then those applied to.
            api.MapGet("teams/getmyteams", (HttpContext context) =>
            {
                var me = context.Me();
                var held = store.PositionsOf(me).Select(p =>
                {
                    var team = store.Teams.First(t => t.Id == p.TeamId);
                    return new TeamsDto
                    {
                        TeamId = team.Id,
                        TeamName = team.Name,
                        ParentTeamName = store.Teams.FirstOrDefault(t => t.Id == team.ParentTeamId)?.Name,
                        EventId = team.EventId,
                        PersonId = me.Id,
                        PositionId = p.Id,
                        Designation = store.TemplateName(p.TemplateId),
                        RelationshipStatus = RelationshipStatus.Approved,
                        FromDate = p.AppointedOn ?? DateTime.Today,
                        CanManageThisTeam = team.TemplateId == Constants.__pollingStationTeam && p.TemplateId == Constants.__psCampainCoordinator
                    };
                });
                var applied = store.Applications.Where(a => a.PersonId == me.Id).Select(a =>
                {
                    var team = store.Teams.First(t => t.Id == a.TeamId);
                    return new TeamsDto
                    {
                        TeamId = team.Id,
                        TeamName = team.Name,
                        ParentTeamName = store.Teams.FirstOrDefault(t => t.Id == team.ParentTeamId)?.Name,
                        EventId = team.EventId,
                        PersonId = me.Id,
                        RelationshipStatus = RelationshipStatus.Pending,
                        FromDate = a.AppliedOn
                    };
                });
                return held.Concat(applied).ToList();
            });

            api.MapPost("teams/applytojointeam", (TeamsDto dto, HttpContext context) =>
            {
                var team = store.Teams.FirstOrDefault(t => t.Id == dto.TeamId);
                if (team == null)
                    return ServerApp.Refuse("Team not found.", 404);
                var me = context.Me();
                // One who already holds a position in the team is refused (answered 0).
                if (store.Positions.Any(p => p.TeamId == team.Id && p.MemberId == me.Id))
                    return Results.Ok(0);
                var application = store.Applications.FirstOrDefault(a => a.PersonId == me.Id && a.TeamId == team.Id);
                if (application == null)
                {
                    application = new Application
                    {
                        Id = store.Applications.Select(a => a.Id).DefaultIfEmpty().Max() + 1,
                        PersonId = me.Id,
                        TeamId = team.Id,
                        AppliedOn = DateTime.Now
                    };
                    store.Applications.Add(application);
                }
                return Results.Ok(application.Id);
            });

            // Applicants: IntValue/Value = person id, Text = name, AdditionalValue = user name.
            api.MapGet("teams/getappliedmemberofteam", (int teamId) =>
                store.Applications.Where(a => a.TeamId == teamId)
                    .Select(a => store.UserById(a.PersonId))
                    .Select(u => new SelectedListItemDto { IntValue = u.Id, Text = u.Name, AdditionalValue = u.UserName })
                    .ToList());

            api.MapGet("teams/ispersonappliedforteam", (int personId, int teamId) =>
                store.Applications.Any(a => a.PersonId == personId && a.TeamId == teamId));

            // People with a profile whose name, user name, phone or CNIC holds the key.
            api.MapGet("teams/searchpeople", (string searchKey) =>
            {
                var key = (searchKey ?? "").Trim();
                return store.Users.Where(u => u.IsProfileCreated && key.Length > 0
                        && new[] { u.Name, u.UserName, u.Phone, u.CNIC, Store.DigitsOf(u.CNIC) }
                            .Any(s => s?.Contains(key, StringComparison.OrdinalIgnoreCase) == true))
                    .Select(u => new VoterSearchDto { PersonId = u.Id, UserName = u.UserName, Name = u.Name })
                    .ToList();
            });

            api.MapPost("teams/appointappliedmembertoposition", (TeamsDto dto) =>
                Appoint(store, dto.PersonId, dto.PositionId));

            api.MapPost("teams/appointsearchedperson", (PersonPositionDto dto) =>
                Appoint(store, dto.PersonId, dto.PositionId));

            // The new-member tab's member (the picture comes as base64) is kept; answers true.
            api.MapPost("teams/postnewmemberinformation", (NewMember member) =>
            {
                store.NewMembers.Add(member);
                return true;
            });

            api.MapGet("teams/getteampositions", (int teamId) => Positions(store, teamId));
            api.MapGet("teams/getteampossitionswithappointments", (int teamId) => Positions(store, teamId));

            // Answered as the positions held (TeamPositionDto names none of its members).
            api.MapGet("teams/getappointedmembersofteam", (int teamId) =>
                Positions(store, teamId).Where(p => p.MemberId.HasValue).ToList());

            api.MapGet("teams/getpdteamsunderps", (int psTeamId) =>
                store.Teams.Where(t => t.ParentTeamId == psTeamId)
                    .Select(t => new SelectedListItemDto { IntValue = t.Id, Text = t.Name })
                    .ToList());

            // Counted from the positions of the team (and, for a plural team type, of the teams
            // under it) and from its pending applications.
            api.MapGet("teams/getteamsummary", (int psTeamId, string partyType) =>
            {
                var team = store.Teams.FirstOrDefault(t => t.Id == psTeamId);
                if (team == null)
                    return ServerApp.Refuse("Team not found.", 404);
                Enum.TryParse<PartyType>(partyType, true, out var type);
                var teamIds = new List<int> { team.Id };
                if (((int)type & (int)PartyType.Root) != 0)
                    teamIds.AddRange(store.Teams.Where(t => t.ParentTeamId == team.Id).Select(t => t.Id));
                var positions = store.Positions.Where(p => teamIds.Contains(p.TeamId)).ToList();
                return Results.Ok(new TeamsSummaryDto
                {
                    Id = team.Id,
                    Name = team.Name,
                    TotalMembers = positions.Count(p => p.MemberId.HasValue),
                    VacantPositions = positions.Count(p => !p.MemberId.HasValue),
                    AppliedMembers = store.Applications.Count(a => teamIds.Contains(a.TeamId))
                });
            });
        }

        /// <summary>
        /// Appoints the person to the position (replacing whoever held it); the person's
        /// application to that team, if any, is then settled. Answers the position id.
        /// </summary>
        static IResult Appoint(Store store, int personId, int positionId)
        {
            var position = store.Positions.FirstOrDefault(p => p.Id == positionId);
            if (position == null)
                return ServerApp.Refuse("Position not found.", 404);
            if (store.UserById(personId) == null)
                return ServerApp.Refuse("Person not found.", 404);
            position.MemberId = personId;
            position.AppointedOn = DateTime.Now;
            store.Applications.RemoveAll(a => a.PersonId == personId && a.TeamId == position.TeamId);
            return Results.Ok(position.Id);
        }

        /// <summary>The team's positions with their appointees, by position id.</summary>
        static List<TeamPositionsDto> Positions(Store store, int teamId)
        {
            var team = store.Teams.FirstOrDefault(t => t.Id == teamId);
            return store.Positions.Where(p => p.TeamId == teamId).OrderBy(p => p.Id).Select(p =>
            {
                var member = store.UserById(p.MemberId);
                var block = store.Blocks.FirstOrDefault(b => b.Id == p.BlockId);
                var station = store.Geolocations.FirstOrDefault(g => g.Id == block?.PollingDistrictId);
                return new TeamPositionsDto
                {
                    Id = p.Id,
                    TeamId = teamId,
                    TeamName = team?.Name,
                    PositionId = p.Id,
                    PositionName = store.TemplateName(p.TemplateId),
                    PositionTemplateId = p.TemplateId,
                    PositionTemplateName = store.TemplateName(p.TemplateId),
                    PollinStationCode = block?.Code,
                    PollingStationName = station?.Name,
                    MemberId = member?.Id,
                    MemberName = member?.Name,
                    CNIC = member?.CNIC,
                    Phno = member?.Phone,
                    VoterId = store.VoterOf(member)?.Id,
                    AppointmentDate = member == null ? null : p.AppointedOn
                };
            }).ToList();
        }
    }
}
