// Stand-in for the campaign server's geolocation, organization and complaint endpoints.
using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Welritec.WE.Common.DTOs;
using Welritec.WE.Common.Enums;

namespace Welritec.Stubs.Server
{
    public static class CommonEndpoints
    {
        public static void Map(RouteGroupBuilder api, Store store)
        {
            // Geolocations of a tier (by name, e.g. House or PollingDistrict) under a parent (empty
            // or 0: the top level); no authorization.
            api.MapGet("Common/GetConstituencies", (string geolocationType, string parentId) =>
            {
                if (!Enum.TryParse<ElectoralTierLevel>(geolocationType, true, out var type))
                    return ServerApp.Refuse($"Unknown geolocation type '{geolocationType}'.");
                return Results.Ok(store.Geolocations.Where(g => g.Type == type && g.ParentId == (long.TryParse(parentId, out var parent) ? parent : 0))
                    .Select(g => new GeolocationDTO { Id = g.Id, Code = g.Code, Name = g.Name, Type = g.Type })
                    .ToList());
            }).AllowAnonymous();

            api.MapGet("organizations/getorganizations", (string organizationType) =>
            {
                if (!Enum.TryParse<PartyType>(organizationType, true, out var type))
                    return ServerApp.Refuse($"Unknown organization type '{organizationType}'.");
                return Results.Ok(store.Organizations.Where(o => o.Type == type && o.ParentId == null)
                    .Select(o => new OrganizationsDTO { OrganizationId = o.Id, Name = o.Name })
                    .ToList());
            });

            // Sub-organizations of one organization, or all of a type.
            api.MapGet("organizations/getsuborganizations", (int? organizationId, string organizationType) =>
            {
                PartyType type = default;
                if (organizationId == null && !Enum.TryParse(organizationType, true, out type))
                    return ServerApp.Refuse("Give organizationId or organizationType.");
                return Results.Ok(store.Organizations
                    .Where(o => o.ParentId != null && (organizationId != null ? o.ParentId == organizationId : o.Type == type))
                    .Select(o => new OrganizationsDTO { OrganizationId = o.Id, Name = o.Name })
                    .ToList());
            });

            // The teams a complaint can go to: Value = team id, Text = name.
            api.MapGet("complaints/getteams", () =>
                store.ComplaintTeams.Select(t => new SelectedListItemDto { Value = t.Id.ToString(), Text = t.Name }).ToList());

            api.MapPost("complaints/savecomplaint", (ComplaintsDTO dto) =>
            {
                store.Complaints.Add(dto);
                return store.Complaints.Count;
            });
        }
    }
}
