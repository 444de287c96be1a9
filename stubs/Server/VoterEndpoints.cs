// Stand-in for the campaign server's voter endpoints: search, block sync down and up, name images,
// voter slips, block codes of the user's teams, potential and marked voters.
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Welritec.WE.Common.DTOs;

namespace Welritec.Stubs.Server
{
    public static class VoterEndpoints
    {
        public static void Map(RouteGroupBuilder api, Store store)
        {
            // The household of the voter with this CNIC (digits, dashes allowed), the voter first.
            api.MapGet("voters/search", (string cnic) =>
            {
                var digits = Store.DigitsOf(cnic);
                if (digits.Length != 13)
                    return ServerApp.Refuse("Provide a 13 digit CNIC.");
                var voter = store.Voters.FirstOrDefault(v => v.NationalId.ToString() == digits);
                if (voter == null)
                    return ServerApp.Refuse("Voter not found.", 404);
                return Results.Ok(AsDtos(store.HouseholdOf(voter)));
            });

            // Voters of the block changed after toDate.
            api.MapGet("voters/syncdown", (long toDate, int blockId) =>
                AsDtos(store.Voters.Where(v => v.BlockCodeId == blockId && v.TS > toDate).OrderBy(v => v.TS)));

            api.MapPost("voters/syncupsingle", (VoterSyncDTO dto) =>
            {
                var voter = Apply(store, dto);
                return voter == null ? ServerApp.Refuse("Voter not found.", 404) : Results.Ok(AsVoterInfo(voter));
            });

            api.MapPost("voters/syncup", (List<VoterSyncDTO> dtos) =>
                dtos.Select(dto => Apply(store, dto)).Where(v => v != null).Select(AsVoterInfo).ToList());

            // The name, father name and address images of the voters with these ids ("cnics").
            api.MapGet("voters/getimages", (int electoralBlockId, int[] cnics) =>
                store.Voters.Where(v => cnics.Contains(v.Id))
                    .Select(v => new { v.Id, v.NameBytes, v.FNameBytes, v.AddressBytes })
                    .ToList());

            // The voter slip as a PDF.
            api.MapGet("voters/getvoterparchibytesforpdf", (string cnic) =>
            {
                var digits = Store.DigitsOf(cnic);
                var v = store.Voters.FirstOrDefault(x => x.NationalId.ToString() == digits);
                if (v == null)
                    return ServerApp.Refuse("Voter not found.", 404);
                var slip = Documents.Pdf(new[]
                {
                    "Voter slip",
                    $"Name: {v.Name}",
                    $"Father name: {v.FatherName}",
                    $"CNIC: {v.NationalId}",
                    $"Block code: {v.BlockCode}   Household (GNo): {v.GNo}   Serial (SNo): {v.SNo}",
                    $"Polling station: {v.PSCode} {v.PS}",
                    $"Poll address: {v.PollAddress}",
                    $"Constituency: {v.NA} / {v.PA}"
                });
                return Results.Ok(new FileModelDTO { Data = slip });
            });

            // Voters the user marked.
            api.MapGet("voters/getmyvoters", (string userName) =>
                AsDtos(store.Voters.Where(v => v.UpdatedBy == userName).OrderBy(v => v.BlockCodeId).ThenBy(v => v.SNo)));

            // Events of the user's teams that have potential voters.
            api.MapGet("voters/geteventids", (HttpContext context) =>
            {
                var eventIds = store.PositionsOf(context.Me())
                    .Select(p => store.Teams.First(t => t.Id == p.TeamId).EventId);
                return store.PotentialVoters.Select(p => p.EventId).Where(eventIds.Contains).Distinct().ToList();
            });

            api.MapGet("voters/getpotentialvoters", (int eventId) =>
                store.PotentialVoters.Where(p => p.EventId == eventId)
                    .Select(p => store.Voters.First(v => v.NationalId == p.NationalId))
                    .Select(v => new PotentialVotersDTO { NationalId = v.NationalId, Phone = v.Phone })
                    .ToList());

            // The blocks of the user's teams (IntValue = block id, Text = block code).
            api.MapGet("myvoters/getmyteamsblockcodes", (HttpContext context) =>
                store.PositionsOf(context.Me())
                    .SelectMany(p => store.BlocksOf(store.Teams.First(t => t.Id == p.TeamId)))
                    .Distinct()
                    .OrderBy(b => b.Code)
                    .Select(b => new SelectedListItemDto { IntValue = b.Id, Text = b.Code })
                    .ToList());

            api.MapGet("myvoters/getvotersbyblockcode", (int blockCodeId) =>
                AsDtos(store.Voters.Where(v => v.BlockCodeId == blockCodeId).OrderBy(v => v.GNo).ThenBy(v => v.SNo)));
        }

        /// <summary>Answered as VoterDTO, without the server's own fields.</summary>
        static List<VoterDTO> AsDtos(IEnumerable<Voter> voters) => voters.Cast<VoterDTO>().ToList();

        /// <summary>
        /// Applies a phone and party change from the app, with who made it and when; unknown
        /// voters give null.
        /// </summary>
        static Voter Apply(Store store, VoterSyncDTO dto)
        {
            var voter = store.Voters.FirstOrDefault(v => v.Id == dto.Id);
            if (voter == null)
                return null;
            if (dto.Phone != null)
                voter.Phone = dto.Phone;
            if (dto.PartyId > 0)
                voter.PartyId = dto.PartyId;
            voter.UpdatedBy = dto.UB;
            voter.TS = dto.TS;
            return voter;
        }

        /// <summary>
        /// The short voter record the sync-up callers read (the app's VoterInfo names: name images
        /// in Name/FName/Adrress, G for gender, P for phone, BId for the block).
        /// </summary>
        static object AsVoterInfo(Voter v) => new
        {
            v.Id,
            BCode = v.BlockCode,
            SNo = v.SNo.ToString(),
            v.GNo,
            Name = v.NameBytes,
            FName = v.FNameBytes,
            Age = v.Age.ToString(),
            G = v.Gender,
            Adrress = v.AddressBytes,
            P = v.Phone,
            v.PS,
            v.UC,
            v.NA,
            v.Area,
            BId = v.BlockCodeId,
            v.TS,
            v.RV,
            UB = v.UpdatedBy
        };
    }
}
