// Stand-in for the campaign server's account endpoints (sign-in by PIN, profile, geolocation log).
// No SMS here: the PIN is printed on the server console.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Welritec.WE.Common.DTOs;
using Welritec.WE.Common.Features.Account.DTOs;

namespace Welritec.Stubs.Server
{
    public static class AccountEndpoints
    {
        public static void Map(RouteGroupBuilder api, Store store)
        {
            api.MapGet("account/generatesigninpincode", (string phoneNumber) =>
            {
                var phone = Store.NormalizePhone(phoneNumber);
                if (phone == null)
                    return ServerApp.Refuse("Please provide valid mobile number before proceeding further.");
                var pin = RandomNumberGenerator.GetInt32(100000, 1000000).ToString();
                store.Pins[phone] = pin;
                Console.WriteLine($"PIN for {phone}: {pin}");
                return Results.Ok(pin);
            }).AllowAnonymous();

            // The right PIN signs the phone in; a phone not yet known signs up as a new user, whose
            // profile the app then completes.
            api.MapPost("account/signin", (SigninDto dto) =>
            {
                var phone = Store.NormalizePhone(dto.PhoneNo);
                if (phone == null || !store.Pins.TryGetValue(phone, out var pin) || pin != dto.PinCode?.Trim())
                    return ServerApp.Refuse("Invalid phone number or PIN code.");
                store.Pins.Remove(phone);

                var user = store.Users.FirstOrDefault(u => u.Phone == phone);
                if (user == null)
                {
                    user = new User { Id = store.Users.Max(u => u.Id) + 1, Phone = phone, UserName = phone, MemberSince = DateTime.Now };
                    store.Users.Add(user);
                }
                user.LastLoginTime = DateTime.Now;

                var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24));
                store.Tokens[token] = user.Id;
                return Results.Ok(new SigninResponseDto { Token = token, UserName = user.UserName });
            }).AllowAnonymous();

            api.MapPost("account/logout", (HttpContext context) =>
            {
                var token = context.Request.Headers.Authorization.ToString().Substring(7).Trim();
                store.Tokens.Remove(token);
                return Results.Ok();
            });

            api.MapGet("account/getprofilestatus", (HttpContext context) =>
                new ProfileStatusDto
                {
                    IsProfileCreated = context.Me().IsProfileCreated,
                    HasProfilePic = context.Me().Picture?.Length > 0
                });

            api.MapPost("account/updateuserinfo", (UserInfoModelDto dto, HttpContext context) =>
            {
                if (string.IsNullOrWhiteSpace(dto.Name) || Store.DigitsOf(dto.CNIC).Length != 13)
                    return ServerApp.Refuse("Please provide your name and a 13 digit CNIC.");
                var user = context.Me();
                user.Name = dto.Name.Trim();
                user.CNIC = dto.CNIC.Trim();
                user.Address = dto.Address;
                return Results.Ok(user.Id);
            });

            api.MapPost("account/updateprofilepicture", (FileModelDTO dto, HttpContext context) =>
            {
                if (!(dto.ProfilePicByteArray?.Length > 0))
                    return ServerApp.Refuse("Please select display picture");
                context.Me().Picture = dto.ProfilePicByteArray;
                return Results.Ok(context.Me().Id);
            });

            api.MapGet("account/getprofile", (HttpContext context) => Profile(store, context.Me()));
            api.MapGet("account/getuserinfowithlocation", (HttpContext context) => Profile(store, context.Me()));

            api.MapGet("account/isusermemberofteam", (HttpContext context) => store.PositionsOf(context.Me()).Any());

            api.MapGet("account/getversion", () => store.AppVersion);

            api.MapPost("account/addnewuser", (UserDto dto) =>
            {
                // The phone comes as a number, without its leading zero.
                var phone = Store.NormalizePhone(dto.Phno?.ToString("D11"));
                if (string.IsNullOrWhiteSpace(dto.Name) || Store.DigitsOf(dto.CNIC).Length != 13 || phone == null)
                    return ServerApp.Refuse("Please provide the name, a mobile number and a 13 digit CNIC.");
                var user = new User
                {
                    Id = store.Users.Max(u => u.Id) + 1,
                    Phone = phone,
                    UserName = phone,
                    Name = dto.Name.Trim(),
                    CNIC = dto.CNIC.Trim(),
                    Picture = dto.PictureByteArray,
                    MemberSince = DateTime.Now
                };
                store.Users.Add(user);
                return Results.Ok(user.Id);
            });

            // Two shapes reach this path: a voter access log (JSON) from the sync service, and a
            // form choosing the user's constituency (geoLocId).
            api.MapPost("account/updateusergeolocation", async (HttpContext context) =>
            {
                if (context.Request.HasFormContentType)
                {
                    var form = await context.Request.ReadFormAsync();
                    if (int.TryParse(form["geoLocId"], out var geoLocId))
                        context.Me().ConstituencyId = geoLocId;
                }
                else
                {
                    try
                    {
                        var log = await JsonSerializer.DeserializeAsync<AccessLog>(context.Request.Body, new JsonSerializerOptions(JsonSerializerDefaults.Web));
                        if (log != null)
                            store.AccessLogs.Add(log);
                    }
                    catch (JsonException)
                    {
                    }
                }
                return Results.Ok();
            });
        }

        static UserProfileDto Profile(Store store, User user)
        {
            var position = store.PositionsOf(user).FirstOrDefault();
            var team = store.Teams.FirstOrDefault(t => t.Id == position?.TeamId);
            var election = store.Events.FirstOrDefault(e => e.Id == team?.EventId);
            return new UserProfileDto
            {
                PersonId = user.Id,
                UserName = user.UserName,
                Phno = long.TryParse(user.Phone, out var phone) ? phone : null,
                Name = user.Name,
                CNIC = user.CNIC,
                Address = user.Address,
                ProfilePicByteArray = user.Picture,
                Designation = position == null ? null : store.TemplateName(position.TemplateId),
                Team = team?.Name,
                Election = election?.Title,
                ElectionId = election?.Id,
                Constituency = store.Geolocations.FirstOrDefault(g => g.Id == user.ConstituencyId)?.Code,
                PollingStation = store.Geolocations.FirstOrDefault(g => g.Id == user.PollingStationId)?.Code,
                UserRole = user.UserRole,
                CanSearchVote = user.CanSearchVote,
                HasUniversalAccess = user.HasUniversalAccess,
                SyncAll = user.SyncAll,
                MemberSince = user.MemberSince.ToString("dd MMM yyyy"),
                LastLoginTime = user.LastLoginTime?.ToString("dd MMM yyyy hh:mm tt")
            };
        }
    }
}
