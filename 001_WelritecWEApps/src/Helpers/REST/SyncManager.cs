/*
 * Keeps one lazily built SyncManager that runs background work. Start launches two tasks with no
 * ordering between them. One task initializes the local database. The other fetches the user
 * profile with the device token and, on success, writes it to the local database, copies it into
 * Settings and publishes it on the PubSub hub. Stop cancels both tasks through the shared token
 * source and drops the instance, so the next Default access builds a fresh one.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Welritec.WE.Apps.Common.EF;
using Welritec.WE.Apps.Common.Extension;
using Welritec.WE.Apps.Common.Helpers.REST;
using Welritec.WE.Common.DTOs;
using Welritec.WE.Common.Enums;
using Welritec.WE.Common.Features.Account.DTOs;
using Newtonsoft.Json;
using PubSub;

namespace Welritec.WE.Apps.Helpers.REST
{
    public class SyncManager
    {
        /// <summary>
        /// Reset to null by Stop; Default then builds a new instance with a new token source and an
        /// empty queue.
        /// </summary>
        private static SyncManager _default;

        private CancellationTokenSource _tokenSource;

        private Task _t1;
        private Task _t2;

        public static SyncManager Default
        {
            get
            {
                return _default ?? (_default = new SyncManager());
            }
        }

        /// <summary>
        /// Unbounded queue of location ids fed by AddPollingStation and ResetGeolocations.
        /// </summary>
        private BlockingCollection<int> PollingStationsQueue { get; }

        private SyncManager()
        {
            _tokenSource = new CancellationTokenSource();
            PollingStationsQueue = new BlockingCollection<int>();
        }

        public void AddPollingStation(int id)
        {
            PollingStationsQueue.Add(id);
        }

        private void ResetGeolocations()
        {
            using (var db = new AppDbContext())
            {
                // Locations are loaded twice: the first list feeds the queue, and the second is
                // set to ToBeStarted and saved in a single SaveChanges.
                db.Locations.ToList().ForEach(x =>
                {
                    PollingStationsQueue.Add(x.Id);
                });

                foreach (var loc in db.Locations.ToList())
                {
                    loc.DownStatus = JobStatus.ToBeStarted;
                }
                    
                db.SaveChanges();
            }
        }

        public void Start()
        {
            _t1 = Task.Run(() =>
            {
                using (var context = new AppDbContext())
                {
                    context.Init();
                }
            }, _tokenSource.Token);

            _t2 = Task.Run(async () =>
            {
                var profile = await RestHelper.Get<UserProfileDto, DeviceTokenQuery>(Constants.Account.GETPROFILE, new DeviceTokenQuery(Settings.DeviceToken), true);
                // Only an OK status with a non-null profile touches the database, Settings and
                // subscribers; any other result changes nothing.
                if (profile.Status == ApiStatus.OK && profile.R != null)
                {
                    using (var context = new AppDbContext())
                    {
                        await context.UpdateUserAccount(profile.R);

                        await context.ConsolidateLocalDB(Settings.PollingStationId, Settings.UserName, profile.R.UserRole);
                    }

                    // Settings and Hub subscribers are updated only after both database calls have
                    // completed.
                    Settings.SetUserProperties(profile.R);

                    Hub.Default.Publish(profile.R);
                }
            }, _tokenSource.Token);


        }

        public void Stop()
        {
            // Cancelling only prevents tasks that have not started yet, since neither delegate
            // reads the token.
            _tokenSource.Cancel();

            // The statuses are logged without waiting, so the tasks may still be running.
            Log.Debug($"_t1 status {_t1?.Status}");
            Log.Debug($"_t2 status {_t2?.Status}");

            _default = null;
        }

        /// <summary>
        /// True unless the token is exactly the empty string that ClearToken stores.
        /// </summary>
        public static bool HasToken()
        {
            return Settings.AuthenticationToken != string.Empty;
        }

        public static void ClearToken()
        {
            Settings.AuthenticationToken = string.Empty;
            Settings.UserName = string.Empty;
            Settings.Constituency = "";
            // Removing the header from the shared clients makes the next authorized call read the
            // current token again.
            Api.CleanAuthToken();
        }
    }
}
