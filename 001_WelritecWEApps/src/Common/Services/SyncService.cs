/*
 * Keeps the local voter database and the server in step through long-running background loops that
 * Init starts once. The loops re-queue every stored block every ten minutes, post stored access
 * logs one row at a time, fill missing voter name bytes in small batches, upload changed voters
 * once, and consume a shared queue of block ids, uploading dirty voters and then downloading
 * server changes for each block. QueueADownload and ReSyncAllBlocks feed that queue, which Init
 * creates, so Init must run before either is called. Each pass opens its own AppDbContext, and
 * most failures are swallowed and followed by a pause.
 */
using Acr.UserDialogs;
using Welritec.WE.Apps.Common.EF;
using Welritec.WE.Apps.Helpers;
using Welritec.WE.Common.DTOs;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Welritec.WE.Apps.Common.Services
{
    /// <summary>
    /// All members are static, and the queue and the initialized flag are shared by every
    /// background loop and caller.
    /// </summary>
    public class SyncService
    {
        /// <summary>
        /// Holds block (location) ids waiting for the sync consumer. The same id can be queued many
        /// times, from ReSyncAllBlocks every ten minutes and from QueueADownload, and every copy
        /// causes a full upload and download pass for that block.
        /// </summary>
        static BlockingCollection<int> _blocksQueue;

        /// <summary>
        /// Set to true only at the end of Init, after every loop has been launched, so later Init
        /// calls start nothing.
        /// </summary>
        public static bool _initialized = false;

        #region Start Background Services

        /// <summary>
        /// Launches each background job with Task.Run and returns at once. Every job except
        /// UpdateMyVoters is an endless loop that paces itself with Thread.Sleep, so each one holds
        /// a thread-pool thread for the life of the app.
        /// </summary>
        public static void Init()
        {
            if (!_initialized)
            {
                // The queue must exist before the first loop calls ReSyncAllBlocks, which adds to
                // it, and before the consumer calls Take on it.
                _blocksQueue = new BlockingCollection<int>();

                // start blockcode download backgorund thread
                Task.Run(() =>
                {
                    Thread.CurrentThread.Name = "SyncJob Thread";
                    while (true)
                    {
                        // The first pass runs immediately, so every stored block is queued at
                        // startup and then again every ten minutes.
                        ReSyncAllBlocks();
                        Thread.Sleep(TimeSpan.FromMinutes(10));
                    }
                });

                // upload access logs
                Task.Run(async () =>
                {
                    Thread.CurrentThread.Name = "Analysis client thread";
                    // The authenticated client is created once and reused on every pass until a
                    // post is rejected.
                    HttpClient httpClient = Welritec.WE.Apps.Helpers.REST.Api.GetAPIsClientWithAuth();
                    while (true)
                    {
                        try
                        {
                            // When offline, the loop shows a toast and retries after one minute
                            // without touching the database.
                            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                            {
                                UserDialogs.Instance.Toast("No Internet");
                                Thread.Sleep(TimeSpan.FromMinutes(1));
                                continue;
                            }

                            using (var context = new AppDbContext())
                            {
                                // Only one log row is sent per pass, namely whichever row the
                                // query returns first. An empty table means a two-minute wait.
                                var firstItem = context.VoterAccessLogs.FirstOrDefault();
                                if (firstItem == null)
                                {
                                    Thread.Sleep(TimeSpan.FromMinutes(2));
                                    continue;
                                }

                                // The row is removed and saved only after a success status, so a
                                // rejected or failed post keeps it for a later retry.
                                var resp = await httpClient.PostAsJsonAsync<VoterAccessLog>(Constants.UpdateUserGeoLocation, firstItem);
                                if (resp.IsSuccessStatusCode)
                                {
                                    context.VoterAccessLogs.Remove(firstItem);
                                    context.SaveChanges();
                                }
                                else
                                {
                                    // A rejected post drops the client's token header and adds it
                                    // again from the current token after a five-minute pause.
                                    Welritec.WE.Apps.Helpers.REST.Api.CleanAuthToken();
                                    httpClient = null;
                                    Thread.Sleep(TimeSpan.FromMinutes(5));
                                    // Recreate Client
                                    httpClient = Welritec.WE.Apps.Helpers.REST.Api.GetAPIsClientWithAuth();
                                }

                                firstItem = null;
                            }
                        }
                        catch (Exception)
                        {
                            // Any exception, whether from the database, the network or
                            // serialization, pauses the loop for two minutes. The unsent row stays
                            // in the table.
                            Thread.Sleep(TimeSpan.FromMinutes(2));
                        }
                    }
                });

                // download voter images
                Task.Run(async () =>
                {
                    // The thread is renamed only while it still has that default name, so a pool
                    // thread that another loop already named keeps its name.
                    if (Thread.CurrentThread.Name == "Thread Pool Worker")
                    {
                        Thread.CurrentThread.Name = "Images Sync Thread";
                    }

                    while (true)
                    {
                        if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                        {
                            // The connectivity check comes before any query, so an offline device
                            // never reads the voters table in this loop.
                            UserDialogs.Instance.Toast("No Internet");
                            Thread.Sleep(TimeSpan.FromMinutes(1));
                            continue;
                        }

                        try
                        {
                            using (AppDbContext context = new AppDbContext())
                            {
                                // Selects up to 15 voters whose name bytes are missing, ordered by
                                // block id and then GNo, and keeps only those two keys. For
                                // example, if the first 15 rows span blocks 7 and 8, only block 7
                                // is used in this pass, because nextItem is the first row.
                                var mygharanas = context.Voters
                                    .OrderBy(x => x.BCode_Id)
                                    .ThenBy(x => x.GNo)
                                    .Where(x => x.NameBytes == null || x.NameBytes.Length == 0)
                                    .Select(x => new { x.GNo, x.BCode_Id })
                                    .Take(15)
                                    .ToList();

                                // No voters are missing names, so the loop waits one minute before
                                // checking again.
                                if (mygharanas.Count() == 0)
                                {
                                    // wait 1 minute and continue.
                                    Thread.Sleep(TimeSpan.FromMinutes(1));
                                    continue;
                                }
                                // Example: with rows (block 7, GNo 1), (7, 1), (7, 2) and (8, 3),
                                // gharanaNos is {1, 2, 3}. The target set is then every voter in
                                // block 7 whose GNo is 1, 2 or 3, including voters that already
                                // have names. It is never empty, because nextItem itself matches.
                                var gharanaNos = mygharanas.Select(x => x.GNo).Distinct().ToList();
                                var nextItem = mygharanas.FirstOrDefault();

                                var targetVoterIds = context.Voters.Where(x => gharanaNos.Contains(x.GNo) && x.BCode_Id == nextItem.BCode_Id)
                                    .Select(x => x.Id)
                                    .ToArray();

                                // For ids 11, 12 and 13 this gives "11&cnics=12&cnics=13". The url
                                // adds its own leading "cnics=", so each id becomes a separate
                                // cnics parameter.
                                var voterIdsQuery = string.Join("&cnics=", targetVoterIds.Select(x => x.ToString()));
                                var url = $"{Constants.Voters.VOTERS_GET_IMAGES}?electoralBlockId={nextItem.BCode_Id}&cnics={voterIdsQuery}";
                                var filled = 0;

                                using (var httpClient = Welritec.WE.Apps.Helpers.REST.Api.CreateHttpClient(true))
                                {
                                    // On success, the returned voters are matched to the local
                                    // rows by Id. Voters missing from the response are left
                                    // untouched and will be picked again in a later pass.
                                    var response = await httpClient.GetAsync(url);
                                    if (response.IsSuccessStatusCode)
                                    {
                                        // read response
                                        var voters = Newtonsoft.Json.JsonConvert.DeserializeObject<VoterDTO[]>(await response.Content.ReadAsStringAsync());

                                        // write db of 15 gharana names
                                        var targetVoters = context.Voters.Where(x => targetVoterIds.Contains(x.Id)).ToList();
                                        foreach (var voter in targetVoters)
                                        {
                                            // update datastore
                                            var storeObject = voters.FirstOrDefault(x => x.Id == voter.Id);
                                            // A match overwrites all three byte fields, even when
                                            // the server sends null or empty bytes for them.
                                            if (storeObject != null)
                                            {
                                                // A null NameBytes makes the lifted comparison
                                                // false, so only voters that received non-empty name
                                                // bytes add to filled.
                                                filled += storeObject.NameBytes?.Length > 0 ? 1 : 0;
                                                voter.NameBytes = storeObject.NameBytes;
                                                voter.FNameBytes = storeObject.FNameBytes;
                                                voter.AddressBytes = storeObject.AddressBytes;
                                            }
                                        }
                                        context.SaveChanges();
                                    }
                                    else if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                                    {
                                        httpClient.Dispose();
                                        // A 401 sends a "Logout" message to any MessagingCenter
                                        // subscriber. Because filled stays 0, the one-minute wait
                                        // below follows.
                                        MessagingCenter.Send<object>(new object(), "Logout");
                                    }
                                }

                                // A batch that brought no names (an error, or the server has none
                                // for these voters) waits before asking again.
                                if (filled == 0)
                                {
                                    Thread.Sleep(TimeSpan.FromMinutes(1));
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // Any failure in this pass waits 30 seconds before the next try.
                            Thread.Sleep(30000);
                        }
                    }
                });

                // This loop is launched only when the upload-all flag is false at Init time. Once
                // the loop sets the flag, it keeps running but only idles one minute per pass.
                if (!Welritec.WE.Apps.Helpers.Settings.SyncedUpAll)
                {
                    // upload all changed voters once
                    Task.Run(async () =>
                    {
                        while (true)
                        {
                            if (Welritec.WE.Apps.Helpers.Settings.SyncedUpAll)
                            {
                                Thread.Sleep(TimeSpan.FromMinutes(1));
                                continue;
                            }

                            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                            {
                                UserDialogs.Instance.Toast("No Internet");
                                Thread.Sleep(TimeSpan.FromMinutes(1));
                                continue;
                            }

                            // The context is created before the try, so a failure inside the try
                            // is caught and the next pass opens a new context.
                            using (var context = new AppDbContext())
                            {
                                try
                                {
                                    // For each stored location, the pass marks the upload as
                                    // started and then queries every voter with a phone or a party
                                    // id above zero. The query is not filtered by location, so
                                    // each location's pass posts the same voter set.
                                    foreach (var location in context.Locations.ToList())
                                    {
                                        location.UpStatus = JobStatus.Started;
                                        location.JobStartedAt = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

                                        var changedVoters = await context.Voters
                                            .Where(v => v.Phone != null || v.Party_Id > 0)
                                            .Select(v => new VoterSyncDTO
                                            {
                                                Id = v.Id,
                                                PkVoteId = v.PkVoteId,
                                                Phone = v.Phone,
                                                PartyId = v.Party_Id,
                                                UB = v.UpdatedBy,
                                                TS = v.TS
                                            })
                                            .ToListAsync();

                                        if (changedVoters.Count > 0)
                                        {
                                            await Common.Helpers.REST.RestHelper.Post<List<Common.Models.Voters.VoterInfo>>(Constants.Voters.VoterSyncUpUri, changedVoters);
                                            // UpSyncTime becomes the largest TS among the posted
                                            // voters. When nothing matched, UpSyncTime is left
                                            // unchanged but the status is still set to Completed.
                                            location.UpSyncTime = changedVoters.Max(x => x.TS);
                                        }

                                        location.UpStatus = JobStatus.Completed;
                                        await context.SaveChangesAsync();
                                    }

                                    // The flag is set only after every location finished without
                                    // an exception, and immediately when there are no locations.
                                    // An exception leaves it false, and after a one-minute wait
                                    // the whole pass starts over from the first location, posting
                                    // again.
                                    Welritec.WE.Apps.Helpers.Settings.SyncedUpAll = true;
                                }
                                catch (Exception)
                                {
                                    Thread.Sleep(TimeSpan.FromMinutes(1));
                                }
                            }
                        }
                    });
                }

                // sync queued blocks
                Task.Run(async () =>
                {
                    while (true)
                    {
                        // The connectivity check runs before Take, so an id that arrives while the
                        // device is offline is not processed until a later pass finds the internet
                        // available.
                        if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                        {
                            UserDialogs.Instance.Toast("No Internet");
                            Thread.Sleep(TimeSpan.FromMinutes(1));
                            continue;
                        }

                        // Take blocks this thread until an id is available.
                        var blockCodeId = _blocksQueue.Take();

                        using (var context = new AppDbContext())
                        {
                            try
                            {
                                // start processing where you left off - to fix interrupted jobs
                                var blockCode = await context.Locations.FindAsync(blockCodeId);

                                // FindAsync returns null for an id that has no Location row, and
                                // the resulting exception is swallowed by the empty catch below,
                                // so that id is simply dropped.
                                blockCode.UpStatus = JobStatus.Started;
                                blockCode.JobStartedAt = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

                                // Each dirty voter of the block is posted on its own. IsDirty is
                                // cleared and saved right after a successful post, so an
                                // interruption leaves only unsent voters dirty. A failed post
                                // skips that voter, which stays dirty for the next time the block
                                // is queued.
                                var dirtyVoters = await context.Voters.Where(v => v.IsDirty && v.BCode_Id == blockCode.Id).ToListAsync();
                                foreach (var dirtyVoter in dirtyVoters)
                                {
                                    if (dirtyVoter == null)
                                    {
                                        continue;
                                    }

                                    try
                                    {
                                        var voterData = new VoterSyncDTO
                                        {
                                            Id = dirtyVoter.Id,
                                            PkVoteId = dirtyVoter.PkVoteId,
                                            Phone = dirtyVoter.Phone,
                                            PartyId = dirtyVoter.Party_Id,
                                            UB = dirtyVoter.UpdatedBy,
                                            TS = dirtyVoter.TS
                                        };

                                        await Common.Helpers.REST.RestHelper.Post<Common.Models.Voters.VoterInfo>(Constants.Voters.VoterSyncUpSingleUri, voterData);
                                        // UpSyncTime only moves forward. If it is 500, a voter
                                        // with TS 450 leaves it at 500, and a voter with TS 620
                                        // raises it to 620.
                                        if (blockCode.UpSyncTime < dirtyVoter.TS)
                                        {
                                            blockCode.UpSyncTime = dirtyVoter.TS;
                                        }

                                        dirtyVoter.IsDirty = false;
                                        await context.SaveChangesAsync();
                                    }
                                    catch
                                    {
                                        continue;
                                    }
                                }

                                // The upload phase is saved as Completed before the download phase
                                // is marked as started.
                                blockCode.UpStatus = JobStatus.Completed;
                                await context.SaveChangesAsync();

                                // job initialized
                                blockCode.DownStatus = JobStatus.Started;
                                blockCode.JobStartedAt = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                                await context.SaveChangesAsync();

                                // Requests the server's voters for this block using the block's
                                // current DownSyncTime as toDate.
                                var downloadedVotersList = await Common.Helpers.REST.RestHelper.GetFromJsonAsync<List<VoterDTO>>($"{Constants.Voters.VoterSyncDownUri}?toDate={blockCode.DownSyncTime}&blockId={blockCode.Id}");
                                foreach (var v in downloadedVotersList)
                                {
                                    var voter = await context.Voters.FirstOrDefaultAsync(x => x.Id == v.Id);
                                    // New ids are inserted from the DTO. Existing rows go through
                                    // CopyFromDtoTextOnly, whereas QueueADownload and
                                    // UpdateMyVoters use CopyFromDTO.
                                    if (voter == null)
                                    {
                                        context.Voters.Add(Voter.CreateFromDTO(v));
                                        // Set to this fixed value whenever at least one new voter
                                        // is inserted. It is left as it was when every downloaded
                                        // voter already exists.
                                        blockCode.DownloadPercentage_ = 99.99999;
                                    }
                                    else
                                    {
                                        voter.CopyFromDtoTextOnly(v);
                                    }
                                }

                                // save progress
                                if (downloadedVotersList.Count > 0)
                                {
                                    // Advances DownSyncTime to the largest TS received, so the
                                    // next request starts from there. An empty list leaves it as
                                    // it was.
                                    blockCode.DownSyncTime = downloadedVotersList.Max(x => x.TS);
                                }
                                blockCode.DownStatus = JobStatus.Completed;
                                if (string.IsNullOrEmpty(blockCode.Code))
                                {
                                    // Fills a missing block code from any stored voter of the
                                    // block. It stays null when the block has no voters.
                                    blockCode.Code = context.Voters.FirstOrDefault(x => x.BCode_Id == blockCode.Id)?.BCode;
                                }
                                // One save writes all inserted and updated voters together with
                                // the location's status and times. The returned count is the
                                // number of written entries, and that can include the location
                                // row.
                                var count = await context.SaveChangesAsync();

                                Trace.WriteLine($"{count} voters added without images");
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                });

                Task.Run(() =>
                {
                    Thread.CurrentThread.Name = "CheckUserMemberOfAnyTeam Thread";
                    while (true)
                    {
                        // The check runs only when a token exists and a profile has been created.
                        // The request and any navigation run on the main thread, while this thread
                        // only schedules them and sleeps.
                        if (!string.IsNullOrEmpty(Welritec.WE.Apps.Helpers.Settings.AuthenticationToken) && Welritec.WE.Apps.Helpers.Settings.IsProfileCreated)
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                try
                                {
                                    // The main page is captured before the request, so the pop to
                                    // root acts on the page that was current when the check
                                    // started.
                                    Page page = Application.Current.MainPage;

                                    var isUserMemberOfTeam = await Common.Helpers.REST.RestHelper.GetFromJsonAsync<bool>(Constants.Account.ISUSERMEMBEROFTEAM);
                                    // A user who belongs to no team is sent to the
                                    // "//ActiveEvents" route, and the captured page's navigation
                                    // stack is popped to its root. Errors are ignored and the
                                    // check repeats after five minutes.
                                    if (!isUserMemberOfTeam)
                                    {
                                        await Shell.Current.GoToAsync("//ActiveEvents");
                                        await page?.Navigation.PopToRootAsync();
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            });
                        }

                        // run every 5 minutes
                        Thread.Sleep(TimeSpan.FromMinutes(5));
                    }
                });

                // Starts the version-check loop. This happens before the flag is set, so it is
                // started once with the other loops.
                VersionUpdation();

                _initialized = true;
            }
        }

        #endregion


        /// <summary>
        /// Creates a Location row with DownStatus Waiting, an empty UserName and the given code
        /// only when none exists. An existing row, including its code, is left unchanged. The id is
        /// queued in both cases, and the queue must already have been created by Init.
        /// </summary>
        public static void QueueADownload(int blockCodeId, string code)
        {
            using (var context = new AppDbContext())
            {
                // check if record is already there
                if (!context.Locations.Any(x => x.Id == blockCodeId))
                {
                    var newLocation = new Welritec.WE.Apps.Common.EF.Location { Id = blockCodeId, DownStatus = JobStatus.Waiting, UserName = "", Code = code };
                    context.Locations.Add(newLocation);
                    context.SaveChanges();
                }
            }
            _blocksQueue.Add(blockCodeId);
        }
        /// <summary>
        /// A null block id does nothing, not even storing the voters. For a new location, the code
        /// is taken from the first voter, so the list must not be empty in that case, or First
        /// throws.
        /// </summary>
        public static async Task QueueADownload(int? blockCodeId, List<VoterDTO> voters)
        {
            if (blockCodeId != null)
            {
                using (var context = new AppDbContext())
                {
                    // check if record is already there

                    if (!context.Locations.Any(x => x.Id == blockCodeId.Value))
                    {
                        var newLocation = new Welritec.WE.Apps.Common.EF.Location { Id = blockCodeId.Value, DownStatus = JobStatus.Waiting, UserName = "", Code = voters.First().BlockCode };
                        context.Locations.Add(newLocation);
                        await context.SaveChangesAsync();
                    }

                    // Voters are matched by Id: new ones are inserted and existing ones are
                    // overwritten with CopyFromDTO, all in one save before the block is queued.
                    foreach (var v in voters)
                    {
                        var voter = await context.Voters.FirstOrDefaultAsync(x => x.Id == v.Id);
                        if (voter == null)
                        {
                            context.Voters.Add(Voter.CreateFromDTO(v));
                        }
                        else
                        {
                            voter.CopyFromDTO(v);
                        }
                    }

                    await context.SaveChangesAsync();
                }

                _blocksQueue.Add(blockCodeId.Value);
            }
        }

        /// <summary>
        /// Adds All Available Downloaded Blocks to The Queue
        /// </summary>
        public static void ReSyncAllBlocks()
        {
            try
            {
                // The toast appears on every call, including each ten-minute pass of the sync
                // loop.
                UserDialogs.Instance.Toast("Started Syncing...");

                using (var context = new AppDbContext())
                {
                    // Queues the id of every stored location. Exceptions are swallowed, so any ids
                    // added before a failure stay in the queue.
                    context.Locations.ForEach(x =>
                    {
                        _blocksQueue.Add(x.Id);
                    });
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Every ten minutes, and only while a token exists, this fetches the server's version. A
        /// failed request leaves versionFromServer null and skips the comparison for that pass.
        /// </summary>
        static void VersionUpdation()
        {
            Task.Run(async () =>
            {
                Thread.CurrentThread.Name = "VersionUpdation Thread";
                while (true)
                {
                    if (!string.IsNullOrEmpty(Welritec.WE.Apps.Helpers.Settings.AuthenticationToken))
                    {
                        Welritec.WE.Common.Features.Account.DTOs.AppVersionDto versionFromServer = null;
                        try
                        {
                            versionFromServer = await Common.Helpers.REST.RestHelper.GetFromJsonAsync<Welritec.WE.Common.Features.Account.DTOs.AppVersionDto>(Constants.Account.GETVERSION);
                        }
                        catch (Exception)
                        {
                        }
                        if (versionFromServer != null)
                        {
                            try
                            {
                                // A version string that Version cannot parse throws, and the catch
                                // below ignores it, so no prompt is shown in that pass.
                                var appVersion = VersionTracking.CurrentVersion;

                                // Both versions are compared part by part, so a server "1.10" against
                                // an installed "1.9" prompts an update.
                                if (new Version(versionFromServer.Version) > new Version(appVersion))
                                {
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        string action = string.Empty;
                                        bool answer = false;

                                        Page page = Application.Current.MainPage;

                                        // A forced update shows an action sheet whose only button
                                        // is "Update", and the chosen text is compared below.
                                        // Otherwise an alert with Update and Skip returns true for
                                        // Update.
                                        if (versionFromServer.ForceUpdate)
                                        {
                                            action = await page?.DisplayActionSheet("New Version is Available Please Update App!", null, null, "Update");
                                        }
                                        else
                                        {
                                            answer = await page?.DisplayAlert("WinElection", "New Version is Available Please Update App!", "Update", "Skip");
                                        }

                                        // Choosing Update on either path opens the platform's
                                        // store page. The iOS address includes the current region
                                        // name in lower case. While the server version stays
                                        // higher, the prompt returns on every ten-minute pass.
                                        if (action == "Update" || answer)
                                        {
                                            string appStorePath = string.Empty;

                                            string country = System.Globalization.RegionInfo.CurrentRegion.Name.ToLower();
                                            if (Device.RuntimePlatform == Device.Android)
                                            {
                                                appStorePath = $"https://play.google.com/store/apps/details?id=com.welritec.we.pk";
                                            }
                                            else if (Device.RuntimePlatform == Device.iOS)
                                            {
                                                appStorePath = $"https://itunes.apple.com/{country}/app/etails?id=com.welritec.we.pk";
                                            }

                                            await Browser.OpenAsync(appStorePath, BrowserLaunchMode.SystemPreferred);
                                        }
                                    });
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }

                    // run every 10 minutes
                    Thread.Sleep(TimeSpan.FromMinutes(10));
                }
            });
        }

        /// <summary>
        /// A one-shot task rather than a loop. It fetches the voters for the stored UserName,
        /// upserts them with CopyFromDTO, and then passes the same list to QueueADownload, which
        /// upserts them again and queues the block.
        /// </summary>
        public static void UpdateMyVoters()
        {
            Task.Run(async () =>
            {
                Thread.CurrentThread.Name = "MyVoters Thread";
                if (!string.IsNullOrEmpty(Welritec.WE.Apps.Helpers.Settings.AuthenticationToken))
                {
                    try
                    {
                        var voters = await Common.Helpers.REST.RestHelper.GetFromJsonAsync<List<VoterDTO>>(Constants.Voters.GETMYVOTERS + "?userName=" + Welritec.WE.Apps.Helpers.Settings.UserName);
                        if (voters != null && voters.Count > 0)
                        {
                            using (var context = new AppDbContext())
                            {
                                foreach (var v in voters)
                                {
                                    var voter = await context.Voters.FirstOrDefaultAsync(x => x.Id == v.Id);
                                    if (voter == null)
                                    {
                                        context.Voters.Add(Voter.CreateFromDTO(v));
                                    }
                                    else
                                    {
                                        voter.CopyFromDTO(v);
                                    }
                                }

                                await context.SaveChangesAsync();
                            }
                            // Only the first voter's BlockCodeId is used. When it is null, nothing
                            // is queued.
                            await QueueADownload(voters.First().BlockCodeId, voters);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            });
        }
    }
}
