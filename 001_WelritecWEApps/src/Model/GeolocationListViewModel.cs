using System;
using Welritec.WE.Apps.Common.EF;
using Welritec.WE.Apps.Helpers;

namespace Welritec.WE.Apps.Model
{
    /// <summary>
    /// One downloaded block as the offline-data list shows it: code, unsynced edits, last sync
    /// time, download and upload state.
    /// </summary>
    public class GeolocationListViewModel : ModelBase
    {
        private string _code;
        private int _dirtyVotes;
        private string _syncTime;
        private JobStatus _downStatus;
        private double _downloadPercentage;
        private JobStatus _upStatus;

        public int Id { get; set; }

        public string Code { get => _code; set => SetProperty(ref _code, value); }

        public int DirtyVotes { get => _dirtyVotes; set => SetProperty(ref _dirtyVotes, value); }

        public string SyncTime { get => _syncTime; set => SetProperty(ref _syncTime, value); }

        public JobStatus DownStatus { get => _downStatus; set => SetProperty(ref _downStatus, value); }

        public double DownloadPercentage { get => _downloadPercentage; set => SetProperty(ref _downloadPercentage, value); }

        public JobStatus UpStatus { get => _upStatus; set => SetProperty(ref _upStatus, value); }

        public static GeolocationListViewModel From(Location location, int dirtyVotes)
        {
            var item = new GeolocationListViewModel { Id = location.Id };
            item.Update(location, dirtyVotes);
            return item;
        }

        /// <summary>
        /// SyncTime is the newest server time stamp downloaded (DownSyncTime), in local time;
        /// empty before the first download.
        /// </summary>
        public void Update(Location location, int dirtyVotes)
        {
            Code = location.Code;
            DirtyVotes = dirtyVotes;
            SyncTime = location.DownSyncTime > 0 ? DateTimeOffset.FromUnixTimeMilliseconds(location.DownSyncTime).ToLocalTime().ToString("dd-MM-yy hh:mm tt") : "";
            DownStatus = location.DownStatus;
            DownloadPercentage = location.DownloadPercentage_;
            UpStatus = location.UpStatus;
        }
    }
}
