// Stand-in for the campaign server's database: the data the stand-in server keeps in memory, loaded
// from seed.json and changed by the calls it serves.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using Welritec.WE.Common.DTOs;
using Welritec.WE.Common.Enums;
using Welritec.WE.Common.Features.Account.DTOs;

namespace Welritec.Stubs.Server
{
    public class User
    {
        public int Id { get; set; }
        public string UserName { get; set; }
        public string Phone { get; set; }
        public string Name { get; set; }
        public string CNIC { get; set; }
        public string Address { get; set; }
        public byte[] Picture { get; set; }
        public int ConstituencyId { get; set; }
        public int PollingStationId { get; set; }
        public UserRole UserRole { get; set; }
        public bool CanSearchVote { get; set; }
        public bool HasUniversalAccess { get; set; }
        public bool SyncAll { get; set; }
        public DateTime MemberSince { get; set; }
        public DateTime? LastLoginTime { get; set; }

        public bool IsProfileCreated => !string.IsNullOrWhiteSpace(Name) && !string.IsNullOrWhiteSpace(CNIC);
    }

    public class Geolocation
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public ElectoralTierLevel Type { get; set; }
        public int ParentId { get; set; }
    }

    /// <summary>An electoral block of a polling district; its voters come in households.</summary>
    public class Block
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public int PollingDistrictId { get; set; }
        public int ElectionId { get; set; }
        public string Area { get; set; }
        public string City { get; set; }
        public string UC { get; set; }
        public string PA { get; set; }
        public string PollAddress { get; set; }
        public List<Household> Households { get; set; } = new List<Household>();
    }

    public class Household
    {
        public string GNo { get; set; }
        public string Address { get; set; }
        public List<Voter> Voters { get; set; } = new List<Voter>();
    }

    /// <summary>A voter as the server holds it: the DTO plus the father's name it renders.</summary>
    public class Voter : VoterDTO
    {
        public string FatherName { get; set; }
    }

    public class Event
    {
        public int Id { get; set; }
        public string Title { get; set; }
    }

    public class Team
    {
        public int Id { get; set; }
        public int EventId { get; set; }
        public string Name { get; set; }
        /// <summary>Team template id (Welritec.WE.Web.Common.Constants: 40 polling station, 30 polling day).</summary>
        public int TemplateId { get; set; }
        public int? ParentTeamId { get; set; }
    }

    public class PositionTemplate
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class Position
    {
        public int Id { get; set; }
        public int TeamId { get; set; }
        public int TemplateId { get; set; }
        /// <summary>The block a polling-station position works; null for team-wide posts.</summary>
        public int? BlockId { get; set; }
        public int? MemberId { get; set; }
        public DateTime? AppointedOn { get; set; }
    }

    public class Application
    {
        public int Id { get; set; }
        public int PersonId { get; set; }
        public int TeamId { get; set; }
        public DateTime AppliedOn { get; set; }
    }

    /// <summary>A member registered on the app's new-member tab (teams/postnewmemberinformation).</summary>
    public class NewMember
    {
        public string PersonName { get; set; }
        public string Cnic { get; set; }
        public string MobileNumber { get; set; }
        public string Designation { get; set; }
        public string Team { get; set; }
        public byte[] Picture { get; set; }
    }

    public class Organization
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public PartyType Type { get; set; }
        public int? ParentId { get; set; }
        /// <summary>Seed only: names of the sub-organizations (of type SubOrganizationType).</summary>
        public List<string> SubOrganizations { get; set; }
    }

    public class ComplaintTeam
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class PotentialVoter
    {
        public int EventId { get; set; }
        public long NationalId { get; set; }
    }

    /// <summary>A voter access the app logged (account/updateusergeolocation).</summary>
    public class AccessLog
    {
        public int VoterId { get; set; }
        public long TimeStamp { get; set; }
        public string UserName { get; set; }
        public double Lat { get; set; }
        public double Long_ { get; set; }
        public int RecordAccessType { get; set; }
        public string PropertyName { get; set; }
        public string PropertyValue { get; set; }
        public int SyncStatus { get; set; }
    }

    public class Store
    {
        // Seeded data (seed.json uses these names, enums by name).
        public AppVersionDto AppVersion { get; set; }
        public long VotersTS { get; set; }
        public PartyType SubOrganizationType { get; set; }
        public List<User> Users { get; set; } = new List<User>();
        public List<Geolocation> Geolocations { get; set; } = new List<Geolocation>();
        public List<Block> Blocks { get; set; } = new List<Block>();
        public List<Event> Events { get; set; } = new List<Event>();
        public List<Team> Teams { get; set; } = new List<Team>();
        public List<PositionTemplate> PositionTemplates { get; set; } = new List<PositionTemplate>();
        public List<Position> Positions { get; set; } = new List<Position>();
        public List<Application> Applications { get; set; } = new List<Application>();
        public List<Organization> Organizations { get; set; } = new List<Organization>();
        public List<ComplaintTeam> ComplaintTeams { get; set; } = new List<ComplaintTeam>();
        public List<PotentialVoter> PotentialVoters { get; set; } = new List<PotentialVoter>();

        // Built from the seed and changed by calls.
        [JsonIgnore] public List<Voter> Voters { get; } = new List<Voter>();
        [JsonIgnore] public Dictionary<string, string> Pins { get; } = new Dictionary<string, string>();
        [JsonIgnore] public Dictionary<string, int> Tokens { get; } = new Dictionary<string, int>();
        [JsonIgnore] public List<AccessLog> AccessLogs { get; } = new List<AccessLog>();
        [JsonIgnore] public List<ComplaintsDTO> Complaints { get; } = new List<ComplaintsDTO>();
        [JsonIgnore] public List<NewMember> NewMembers { get; } = new List<NewMember>();

        /// <summary>One request at a time works on the store.</summary>
        [JsonIgnore] public SemaphoreSlim Gate { get; } = new SemaphoreSlim(1, 1);

        public static Store Load(string seedPath)
        {
            var options = new JsonSerializerOptions(JsonSerializerDefaults.Web);
            options.Converters.Add(new JsonStringEnumConverter());
            var store = JsonSerializer.Deserialize<Store>(File.ReadAllText(seedPath), options);

            // Voters take their block's and household's data, an id, and name images.
            foreach (var block in store.Blocks)
            {
                var district = store.Geolocations.First(g => g.Id == block.PollingDistrictId);
                var constituency = store.Geolocations.First(g => g.Id == district.ParentId);
                foreach (var household in block.Households)
                {
                    foreach (var v in household.Voters)
                    {
                        v.Id = v.PkVoteId = store.Voters.Count + 1;
                        v.ElectionId = block.ElectionId;
                        v.BlockCodeId = block.Id;
                        v.BlockCode = block.Code;
                        v.GNo = household.GNo;
                        v.Address = household.Address;
                        v.PS = district.Name;
                        v.PSCode = district.Code;
                        v.NA = constituency.Code;
                        v.PA = block.PA;
                        v.UC = block.UC;
                        v.Area = block.Area;
                        v.City = block.City;
                        v.PollAddress = block.PollAddress;
                        v.TS = store.VotersTS;
                        v.NameBytes = Documents.TextPng(v.Name);
                        v.FNameBytes = Documents.TextPng(v.FatherName);
                        v.AddressBytes = Documents.TextPng(v.Address);
                        store.Voters.Add(v);
                    }
                }
            }

            // Sub-organizations become organizations under their parent.
            foreach (var org in store.Organizations.ToList())
            {
                foreach (var name in org.SubOrganizations ?? new List<string>())
                {
                    store.Organizations.Add(new Organization
                    {
                        Id = store.Organizations.Max(o => o.Id) + 1,
                        Name = name,
                        Type = store.SubOrganizationType,
                        ParentId = org.Id
                    });
                }
            }

            return store;
        }

        public static string DigitsOf(string s) => new string((s ?? "").Where(char.IsDigit).ToArray());

        /// <summary>
        /// Phones are kept as the app's PhoneNumberModel leaves local numbers ("03001234567");
        /// international forms ("+923001234567", "00923001234567", or "+" lost to URL decoding)
        /// are kept in that local form too. Null when it is no mobile number.
        /// </summary>
        public static string NormalizePhone(string phone)
        {
            var p = DigitsOf(phone);
            if (p.StartsWith("0092")) p = "0" + p.Substring(4);
            else if (p.StartsWith("92") && p.Length == 12) p = "0" + p.Substring(2);
            return p.Length == 11 && p.StartsWith("03") ? p : null;
        }

        public User UserByToken(string token) =>
            token != null && Tokens.TryGetValue(token, out var id) ? Users.FirstOrDefault(u => u.Id == id) : null;

        public User UserById(int? id) => Users.FirstOrDefault(u => u.Id == id);

        /// <summary>The voter record of a person, matched by CNIC.</summary>
        public Voter VoterOf(User user)
        {
            var cnic = DigitsOf(user?.CNIC);
            return cnic.Length == 0 ? null : Voters.FirstOrDefault(v => v.NationalId.ToString() == cnic);
        }

        public string TemplateName(int templateId) => PositionTemplates.FirstOrDefault(t => t.Id == templateId)?.Name;

        /// <summary>Positions the user is appointed to.</summary>
        public IEnumerable<Position> PositionsOf(User user) => Positions.Where(p => p.MemberId == user.Id);

        /// <summary>The blocks a team works: its positions' blocks and those of the team above it.</summary>
        public IEnumerable<Block> BlocksOf(Team team)
        {
            var teamIds = new[] { team.Id, team.ParentTeamId ?? 0 };
            return Positions.Where(p => teamIds.Contains(p.TeamId) && p.BlockId.HasValue)
                .Select(p => p.BlockId.Value).Distinct()
                .Select(id => Blocks.First(b => b.Id == id));
        }

        /// <summary>A household: the voters sharing the voter's block and household number.</summary>
        public IEnumerable<Voter> HouseholdOf(Voter voter) =>
            Voters.Where(v => v.BlockCodeId == voter.BlockCodeId && v.GNo == voter.GNo)
                .OrderByDescending(v => v.Id == voter.Id).ThenBy(v => v.Gender).ThenBy(v => v.SNo);
    }
}
