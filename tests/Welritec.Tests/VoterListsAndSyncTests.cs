using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Welritec.Stubs.Phone;
using Welritec.WE.Apps;
using Welritec.WE.Apps.Common.EF;
using Welritec.WE.Apps.Common.Services;
using Welritec.WE.Apps.Helpers;
using Welritec.WE.Apps.Helpers.REST;
using Xunit;

namespace Welritec.Tests
{
    /// <summary>
    /// Jobs 7 to 11: My Voters, Offline Data, Potential Votes, Potential Voters and the background
    /// sync that fills SQLite from the server and sends marks back.
    /// </summary>
    [Collection("app")]
    public class VoterListsAndSyncTests : AppTest
    {
        const long Marked = 3520212345693;   // block 245010101, household 1, a member
        const long Other = 3520223456781;    // block 245010101, household 2
        const string OtherUser = "03111234567";

        [Fact]
        public void Offline_data_downloads_the_blocks_of_the_users_teams_to_100_percent()
        {
            StartSignedIn();
            Phone.Command("go //offlinedata");

            var screen = BlocksComplete();
            foreach (var block in Store.Blocks)
                Assert.Contains("label: " + block.Code, screen);
            using (var db = new AppDbContext())
                Assert.Equal(Store.Voters.Count, db.Voters.Count(v => v.NameBytes != null));
        }

        [Fact]
        public void Offline_data_loads_the_blocks_again_after_a_restart_cleared_the_local_data()
        {
            StartSignedIn();
            Phone.Command("go //offlinedata");
            BlocksComplete();

            StartSignedIn();
            Phone.Command("go //offlinedata");
            BlocksComplete();
        }

        [Fact]
        public void My_voters_lists_a_voter_marked_on_the_card_and_a_row_opens_its_card()
        {
            StartSignedIn();
            MarkOnCard(Marked);

            var screen = Phone.Command("go //MyVoters");
            Assert.Contains("label: Marked", screen);
            Assert.Contains("label: " + Marked, screen);

            Assert.Contains("(VoterCardView", Phone.Command($"tap {Number(Marked.ToString(), "tap area")}"));
        }

        [Fact]
        public void Potential_votes_lists_the_blocks_with_their_download_and_opens_a_blocks_potential_voters()
        {
            StartSignedIn();
            Phone.Command("go //blockCodes");

            var screen = ScreenUntil(s => Store.Blocks.All(b => s.Contains($"{b.Code} - 100%")));
            screen = Phone.Command($"tap {Number("245010101 - 100%", "item")}");

            Assert.Contains("(MyVoters", screen);
            Assert.Contains("label: 3520212345693", screen);   // a member
            Assert.Contains("label: 3520223456792", screen);   // previous party 50
            Assert.DoesNotContain("label: 3520212345671", screen);
        }

        /// <summary>
        /// The two pages recount the blocks' download only while shown: a share changed while
        /// both are away stays, and each counts it again when it is back.
        /// </summary>
        [Fact]
        public void Offline_data_and_potential_votes_stop_counting_when_left_and_count_again_when_back()
        {
            StartSignedIn();
            Phone.Command("go //offlinedata");
            BlocksComplete();
            Phone.Command("go //blockCodes");
            Phone.Command("go //VoteSearch");
            Thread.Sleep(2500);

            SetShare(1, 7);
            Thread.Sleep(2500);
            Assert.Equal(7, Block(1).DownloadPercentage_);

            Phone.Command("go //blockCodes");
            ScreenUntil(s => s.Contains("245010101 - 100%"));
            SetShare(1, 7);
            Phone.Command("go //offlinedata");
            Until(() => Block(1).DownloadPercentage_ == 100);
        }

        /// <summary>A block that arrives while the UI thread is busy for a few seconds is listed once.</summary>
        [Fact]
        public void Offline_data_lists_a_block_that_arrives_while_the_ui_is_busy_once()
        {
            StartSignedIn();
            Phone.Command("go //offlinedata");
            BlocksComplete();

            Phone.Run(() =>
            {
                using (var db = new AppDbContext())
                {
                    db.Locations.Add(new Location { Id = 99, Code = "245019999" });
                    db.SaveChanges();
                }
                Thread.Sleep(5000);
            });

            Assert.Single(Regex.Matches(ScreenUntil(s => s.Contains("label: 245019999")), "label: 245019999"));
        }

        /// <summary>With the server down the pages stay up, and the blocks are left to load on a later visit.</summary>
        [Fact]
        public async Task Offline_data_and_potential_votes_opened_with_the_server_down_do_not_crash()
        {
            StartSignedIn();
            await Server.StopAsync();
            int crashes = Phone.Crashes.Count;

            Phone.Command("go //offlinedata");
            Assert.DoesNotContain("busy...", Phone.Command("go //blockCodes"));

            Assert.Equal(crashes, Phone.Crashes.Count);
            Assert.False(Settings.PotentialBlocksLoaded);
        }

        [Fact]
        public void Potential_voters_lists_the_events_potential_voters_from_the_server()
        {
            StartSignedIn();

            var screen = Phone.Command("go PotentialVoters");

            Assert.Contains("(PotentialVoters", screen);
            Assert.Equal(Store.PotentialVoters.Count, Regex.Matches(screen, @"\] item \d+:").Count);
            foreach (var p in Store.PotentialVoters)
                Assert.Contains("label: " + p.NationalId, screen);
        }

        [Fact]
        public void Sync_brings_a_voter_changed_on_the_server_down_into_sqlite()
        {
            StartSignedIn();
            Phone.Command("go //offlinedata");
            BlocksComplete();
            OnServer(() =>
            {
                var v = Store.Voters.Single(x => x.NationalId == Other);
                v.PartyId = 51;
                v.UpdatedBy = OtherUser;
                v.TS = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            });

            Phone.Command($"tap {Number("button: Sync Voters")}");

            Until(() => Local(Other).UpdatedBy == OtherUser);
            Assert.Equal(51, Local(Other).Party_Id);
        }

        [Fact]
        public void Sync_sends_a_voter_marked_on_the_card_to_the_server_and_clears_IsDirty()
        {
            StartSignedIn();
            MarkOnCard(Marked);
            Assert.True(Local(Marked).IsDirty);

            Phone.Command("go //offlinedata");
            Phone.Command($"tap {Number("button: Sync Voters")}");

            Until(() => !Local(Marked).IsDirty);
            var onServer = Store.Voters.Single(v => v.NationalId == Marked);
            Assert.Equal(50, onServer.PartyId);
            Assert.Equal(CompleteUser, onServer.UpdatedBy);
            Assert.Equal(Local(Marked).TS, onServer.TS);
        }

        /// <summary>
        /// A voter marked here while a block downloads meets another user's mark of it on the
        /// server: a newer server mark leaves the local one (still to be sent), an older one wins.
        /// </summary>
        [Theory]
        [InlineData(1, true)]
        [InlineData(-1, false)]
        public void Sync_down_keeps_a_dirty_local_mark_against_a_newer_server_mark_and_takes_an_older_one(int serverHoursLater, bool localKept)
        {
            StartSignedIn();
            Phone.Command("go //offlinedata");
            BlocksComplete();
            OpenCard(Marked);
            // No block pass is under way or waiting (a queued one starts at once).
            Until(() =>
            {
                using (var db = new AppDbContext())
                    return db.Locations.All(l => l.DownStatus == JobStatus.Completed)
                        && DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - db.Locations.Max(l => l.JobStartedAt) > 2000;
            });

            long serverTS = 0;
            Store.Gate.Wait();
            try
            {
                // The block's pass has sent its dirty voters (none) and waits for its download.
                SyncService.QueueADownload(1, "245010101");
                Until(() => Block(1).DownStatus == JobStatus.Started);
                Phone.Command($"tap {Number("button: PTI")}");
                Assert.True(Local(Marked).IsDirty);

                var v = Store.Voters.Single(x => x.NationalId == Marked);
                v.PartyId = 51;
                v.UpdatedBy = OtherUser;
                v.TS = serverTS = Local(Marked).TS + serverHoursLater * 3600000L;
            }
            finally
            {
                Store.Gate.Release();
            }

            Until(() => Block(1).DownSyncTime == serverTS && Block(1).DownStatus == JobStatus.Completed);
            var local = Local(Marked);
            Assert.True(local.IsDirty);
            Assert.Equal(localKept ? CompleteUser : OtherUser, local.UpdatedBy);
            Assert.Equal(localKept ? 50 : 51, local.Party_Id);
        }

        /// <summary>
        /// Signs the complete user in and starts the app; returns once the start's database set-up
        /// and profile load (SyncManager.Start) are over: local data cleared, voter search allowed.
        /// An earlier start's are waited for first, so they clear nothing of this test's.
        /// </summary>
        void StartSignedIn()
        {
            var before = StartTasks();
            Until(() => before.All(t => t == null || t.IsCompleted));
            SignIn(CompleteUser);
            Launch();
            Until(() => StartTasks()[0] != before[0] && StartTasks().All(t => t.IsCompleted));
            Assert.True(Settings.CanSearchVoter);
        }

        static Task[] StartTasks() => new[] { "_t1", "_t2" }
            .Select(name => (Task)typeof(SyncManager).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(SyncManager.Default))
            .ToArray();

        static void OpenCard(long cnic)
        {
            Phone.Command("go //VoteSearch");
            Phone.Command($"type {Number("entry")} {cnic}");
            Assert.Contains("(VoterCardView", Phone.Command($"tap {Number("button:")}"));
        }

        static void MarkOnCard(long cnic)
        {
            OpenCard(cnic);
            Phone.Command($"tap {Number("button: PTI")}");
            Assert.Equal(50, Local(cnic).Party_Id);
        }

        /// <summary>Every block of the user's teams listed at 100%.</summary>
        string BlocksComplete() => ScreenUntil(s => Regex.Matches(s, @"label: 100\n").Count == Store.Blocks.Count);

        void OnServer(Action change)
        {
            Store.Gate.Wait();
            try { change(); }
            finally { Store.Gate.Release(); }
        }

        static Voter Local(long cnic)
        {
            using (var db = new AppDbContext())
                return db.Voters.Single(v => v.NationalId == cnic);
        }

        static void SetShare(int id, double percentage)
        {
            using (var db = new AppDbContext())
            {
                db.Locations.Single(l => l.Id == id).DownloadPercentage_ = percentage;
                db.SaveChanges();
            }
        }

        static Location Block(int id)
        {
            using (var db = new AppDbContext())
                return db.Locations.Single(l => l.Id == id);
        }

        /// <summary>
        /// The number of the element of the first screen line holding the text, or with a kind,
        /// of the nearest line at or above it holding that kind (the list item or tap area the
        /// text sits in).
        /// </summary>
        static int Number(string text, string kind = null)
        {
            var lines = Screen.Split('\n').Select(l => l.TrimStart()).ToArray();
            int i = Array.FindIndex(lines, l => l.StartsWith("[") && l.Contains(text));
            while (kind != null && !(lines[i].StartsWith("[") && lines[i].Contains(kind)))
                i--;
            return int.Parse(lines[i].Substring(1, lines[i].IndexOf(']') - 1));
        }

        static string ScreenUntil(Func<string, bool> ready)
        {
            string screen = null;
            Until(() => ready(screen = Screen));
            return screen;
        }

        static void Until(Func<bool> condition) => Assert.True(WaitFor(condition), "timed out waiting\n" + Screen);
    }
}
