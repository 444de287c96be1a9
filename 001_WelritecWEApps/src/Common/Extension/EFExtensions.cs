/*
 * Extension methods on AppDbContext that read marked voters, wipe voters and locations, trim the
 * local database to one polling agent's station at sign-in, and record the active user profile.
 * ConsolidateLocalDB and UpdateUserAccount each hold their own static semaphore, so concurrent
 * calls of the same method run one after another, but the two methods can still overlap. Errors
 * are caught and logged, and surface as null, false or a silent return instead of an exception.
 */
using Acr.UserDialogs;
using Welritec.WE.Apps.Common.EF;
using Welritec.WE.Apps.Common.Helpers;
using Welritec.WE.Apps.Common.Models;
using Welritec.WE.Apps.Helpers;
using Welritec.WE.Apps.Helpers.REST;
using Welritec.WE.Common.Enums;
using Welritec.WE.Common.Features.Account.DTOs;
using Microsoft.EntityFrameworkCore;
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;

namespace Welritec.WE.Apps.Common.Extension
{
    // ReSharper disable once InconsistentNaming
    internal static class EFExtensions
    {
        /// <summary>
        /// Each semaphore starts with a count of one, so only one caller gets past WaitAsync at a
        /// time and the rest wait until Release.
        /// </summary>
        static EFExtensions()
        {
            _userProfileSemaphore = new SemaphoreSlim(1);
            _consolidateLocalDBSemaphore = new SemaphoreSlim(1);
        }

        public static ApiResult<List<VoterViewModel>> GetById(this AppDbContext _AppDbContext, long id, Xamarin.Essentials.Location location)
        {
            return new ApiResult<List<VoterViewModel>>(null, ApiStatus.NotImplemented);
        }

        public static bool AddList(this AppDbContext _AppDbContext, List<VoterViewModel> voters)
        {
            return false;
        }

        /// <summary>
        /// Returns the voters whose UpdatedBy equals markedBy and whose Party_Id is 50. If the
        /// query throws, the error is logged and the result is null rather than an empty list.
        /// </summary>
        public static async Task<List<VoterViewModel>> GetMarkedVoter(this AppDbContext _AppDbContext, String markedBy)
        {
            List<VoterViewModel> voters = null;
            try
            {

                voters = await _AppDbContext.Voters
                    .Where(v => v.UpdatedBy == markedBy && v.Party_Id == (int)PoliticalParty.PTI)
                    .Select(v => v.ToViewModel())
                    .ToListAsync();
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
            return voters;
        }


        /// <summary>
        /// Voters are removed and saved as one batch before any location is touched. The blocks of
        /// the user's teams are then loaded again on the next Offline Data or Potential Votes visit.
        /// Returns true once both removals are saved.
        /// </summary>
        public static async Task<bool> ClearData(this AppDbContext dbContext)
        {
            try
            {
                // Every voter row is loaded into memory and removed one at a time; the model's
                // cascade rule deletes each voter's contacts along with it.
                dbContext.Voters.ToList().ForEach(x => { dbContext.Voters.Remove(x); });
                // Both saves are synchronous and nothing is awaited, so the whole method runs
                // before its task is returned.
                dbContext.SaveChanges();
                dbContext.Locations.ToList().ForEach(x => { dbContext.Locations.Remove(x); });
                dbContext.SaveChanges();
                // Reset only after both saves succeed; if either throws, the flag keeps its old
                // value and false is returned.
                Settings.PotentialBlocksLoaded = false;
                return true;
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
            return false;
        }

        private static SemaphoreSlim _consolidateLocalDBSemaphore;
        public static async Task ConsolidateLocalDB(this AppDbContext dbContext, int pollingStationId, string userName, UserRole userRole)
        {

            await _consolidateLocalDBSemaphore.WaitAsync();
            try
            {
                // Polling agents keep only their own station's data; every other role gets
                // ClearData's full wipe.
                if (userRole == UserRole.PollingAgent)
                {
                    // A voter stays only when UserName matches and PS_Id equals the station; e.g.
                    // with pollingStationId 12, a station-12 voter saved by another user is still
                    // removed.
                    var voters = await dbContext.Voters.Where(x => x.UserName != userName || x.PS_Id != pollingStationId).ToListAsync();
                    foreach (var item in voters)
                    {
                        dbContext.Voters.Remove(item);
                    }
                    var savedCount = await dbContext.SaveChangesAsync();
                    Log.Debug($"Removed {savedCount} voters as cleanup job during new user signin");
                    // Locations follow the same rule on Id, so only this user's row for the
                    // station can survive this save.
                    var locations = await dbContext.Locations.Where(x => x.UserName != userName || x.Id != pollingStationId).ToListAsync();
                    foreach (var item in locations)
                    {
                        dbContext.Locations.Remove(item);
                    }
                    await dbContext.SaveChangesAsync();
                    // If no row remains, e.g. on first sign-in or when the row belonged to another
                    // user, a new one is added with DownStatus Waiting.
                    var pollingStation = dbContext.Locations.FirstOrDefault(x => x.Id == pollingStationId);
                    if (pollingStation == null)
                    {
                        pollingStation = new EF.Location
                        {
                            Id = pollingStationId,
                            DownStatus = JobStatus.Waiting,
                            UserName = userName,
                        };
                        dbContext.Locations.Add(pollingStation);
                        savedCount = await dbContext.SaveChangesAsync();
                        Log.Debug($"Added {savedCount} pollingStation to local db with Unkown status, id={pollingStationId}");
                    }

                    // The station is registered with SyncManager whether its row was found or just
                    // created.
                    SyncManager.Default.AddPollingStation(pollingStationId);

                }
                else
                {
                    // ClearData catches its own errors and reports them as false, which is ignored
                    // here.
                    await dbContext.ClearData();
                }

            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
            }
            finally
            {
                // Released in finally so that a thrown error cannot keep later calls blocked on
                // WaitAsync.
                _consolidateLocalDBSemaphore.Release();
            }

        }

        private static SemaphoreSlim _userProfileSemaphore;
        public static async Task<bool> UpdateUserAccount(this AppDbContext dbContext, UserProfileDto userProfile)
        {
            await _userProfileSemaphore.WaitAsync();
            bool result = false;
            try
            {

                // Every active user is switched off and saved first, so after the last save only
                // the profile's user is active.
                var users = dbContext.AppUsers.Where(x => x.IsActive == true);
                foreach (var user in users)
                {
                    // The lookup by UserName returns the entity already tracked, so the IsActive
                    // change is saved.
                    dbContext.AppUsers.FirstOrDefault(x => x.UserName == user.UserName).IsActive = false;
                }
                await dbContext.SaveChangesAsync();
                // Searches every row, active or not; if none matches, a new row is added with
                // UserName as its key.
                var _user = dbContext.AppUsers.FirstOrDefault(x => x.UserName == userProfile.UserName);
                if (_user == null)
                {
                    _user = new AppUser
                    {
                        UserName = userProfile.UserName
                    };
                    dbContext.AppUsers.Add(_user);
                }
                // CNIC must be digits once dashes are removed; a null or non-numeric value throws,
                // the catch logs it, result stays false, and the deactivation saved above stays in
                // place.
                _user.CNIC = Convert.ToInt64(userProfile.CNIC.Replace("-",String.Empty));
                _user.Name = userProfile.Name;
                _user.UserRole = userProfile.UserRole;
                _user.PollingStation = userProfile.PollingStation;
                _user.Constituency = userProfile.Constituency;
                _user.Designation = userProfile.Designation;
                _user.Address = userProfile.Address;
                _user.IsActive = true;
                // True when this save writes at least one row.
                result = await dbContext.SaveChangesAsync() > 0;
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
            }
            finally
            {
                // Released in finally so that a failed update does not block later calls.
                _userProfileSemaphore.Release();
            }
            return result;
        }
    }
}
