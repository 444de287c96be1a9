/*
 * Keeps a list of blocks and how far their voter data has downloaded, for offline use. The
 * constructor starts a background loop that every two seconds reads all locations from the local
 * database, recomputes the download percentage of blocks not yet complete, counts their dirty
 * voters, and adds or updates the matching bindable item on the main thread. Disappearing clears
 * the run flag so the loop ends; appearing sets it again and restarts the loop if it has finished.
 * The first appearance that succeeds also fetches the team's block codes and queues a download for
 * each.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Welritec.WE.Apps.Common.EF;
using Welritec.WE.Apps.Common.Services;
using Welritec.WE.Apps.Common.ViewModels;
using Welritec.WE.Apps.Model;
using Welritec.WE.Common.DTOs;
using Microsoft.EntityFrameworkCore;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Welritec.WE.Apps.Common.Helpers.REST;

namespace Welritec.WE.Apps.PK.Views.Voters {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OfflineDataView : BaseViewModel {
        Task _timer;
        /// <summary>
        /// The loop body is kept so OnAppearing can start the same loop again.
        /// </summary>
        readonly Func<Task> _pass;
        ObservableCollection<GeolocationListViewModel> _blocks;
        /// <summary>
        /// Volatile because it is written on the UI thread and read by the background loop.
        /// </summary>
        volatile bool _keepRunning = true;

        public OfflineDataView() {
            InitializeComponent();
            Blocks = new ObservableCollection<GeolocationListViewModel>();
            SyncCommand = new Command(() => SyncService.ReSyncAllBlocks());
            _timer = Task.Run(_pass = async () => {
                while (_keepRunning) {
                    try {
                        using var db = new AppDbContext();
                        var blocks = await db.Locations.OrderBy(x => x.Code).ToListAsync();
                        foreach (var block in blocks) {
                            // Blocks that have reached 100 are skipped, so their percentage stays
                            // fixed.
                            if (block.DownloadPercentage_ < 100) {
                                var totalVotes = db.Voters.Count(x => x.BCode_Id == block.Id);
                                var downloadedVotes = db.Voters.Count(x => x.NameBytes != null && x.NameBytes.Length >= 1 && x.BCode_Id == block.Id);
                                // For example, 30 downloaded of 120 voters gives 0.25, stored as
                                // 25; a block with no voters gets 0 instead of dividing by zero.
                                var downloadPercentage = totalVotes == 0 ? 0 : (double) downloadedVotes / totalVotes;
                                block.DownloadPercentage_ = Math.Round(downloadPercentage * 100, 2);
                                db.SaveChanges();
                            }
                            // Blocks is read on the main thread too, after the adds posted before.
                            var bindableBlock = await Device.InvokeOnMainThreadAsync(() => Blocks.FirstOrDefault(x => x.Id == block.Id));
                            // Counted on every pass, even for complete blocks, so the dirty count
                            // stays current.
                            var dirtyVotes = db.Voters.Count(x => x.BCode_Id == block.Id && x.IsDirty);
                            if (bindableBlock == null) {
                                // The add is posted, not awaited; the next lookup is queued on the
                                // main thread after it, so a block is not added twice.
                                Device.BeginInvokeOnMainThread(() => Blocks.Add(GeolocationListViewModel.From(block, dirtyVotes)));
                            } else {
                                Device.BeginInvokeOnMainThread(() => bindableBlock.Update(block, dirtyVotes));
                            }
                        }
                    } catch (Exception) {
                    } finally {
                        // Runs after errors too, so a failing pass is retried two seconds later.
                        Thread.Sleep(2000);
                    }
                }
            });
            BindingContext = this;
        }

        protected override async void OnAppearing() {
            // The loop stopped when the page went starts again as it reappears.
            _keepRunning = true;
            if (_timer.IsCompleted)
                _timer = Task.Run(_pass);
            // The flag stays false when the request fails, so it is tried again on the next
            // appearance.
            if (!Helpers.Settings.PotentialBlocksLoaded) {
                try {
                    var blocks = await RestHelper.GetFromJsonAsync<List<SelectedListItemDto>>($"myvoters/getmyteamsblockcodes", true);
                    // A missing IntValue is queued as 0.
                    blocks.ForEach(x => SyncService.QueueADownload(x.IntValue.GetValueOrDefault(), x.Text));
                    Helpers.Settings.PotentialBlocksLoaded = true;
                } catch (Exception) {
                }
            }
            base.OnAppearing();
        }
        protected override void OnDisappearing() => Terminate();

        public ObservableCollection<GeolocationListViewModel> Blocks {
            get => _blocks;
            set => SetProperty(ref _blocks, value);
        }

        public ICommand SyncCommand { get; private set; }

        public void Terminate() {
            // The loop ends only after its current pass and sleep finish.
            _keepRunning = false;
        }
    }
}
