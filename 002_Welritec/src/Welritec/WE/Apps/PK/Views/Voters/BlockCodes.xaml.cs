/*
 * Shows a list of block codes, each labelled with its code and a stored percentage, and opens a
 * voter list for the block the user picks. When voter search is allowed, a background loop reads
 * every location and counts, for each block, the voters whose NameBytes hold at least one byte
 * against all of its voters. It stores the rounded percentage and rebuilds the list. The loop runs
 * while _keepRunning is true: OnDisappearing clears the flag, and OnAppearing sets it again and
 * reruns the same delegate if the earlier task has ended. On first appearance the list comes from
 * the API and each block is queued for download; later appearances read it from the local
 * database.
 */
using System;
using System.Linq;
using Welritec.WE.Apps.Common.EF;
using Welritec.WE.Apps.Common.Services;
using Welritec.WE.Apps.Helpers;
using Welritec.WE.Common.DTOs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Welritec.WE.Apps.Common.Models;
using Welritec.WE.Common.Enums;
using Microsoft.EntityFrameworkCore;

namespace Welritec.WE.Apps.PK.Views.Voters
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BlockCodes : BlockCodesViewModel
    {
        /// <summary>
        /// Task of the running loop; it stays null when voter search is not allowed, so OnAppearing
        /// never starts one in that case.
        /// </summary>
        Task _timer;
        /// <summary>
        /// Keeps the loop delegate so OnAppearing can run the same loop again.
        /// </summary>
        readonly Func<Task> _pass;
        /// <summary>
        /// Marked volatile because the UI thread writes the flag while the loop thread reads it.
        /// </summary>
        volatile bool _keepRunning = true;

        /// <summary>
        /// Opens the page and, when voter search is allowed, starts a background loop that
        /// recomputes each block's stored share every two seconds while the page is shown.
        /// </summary>
        public BlockCodes()
        {
            InitializeComponent();
            BindingContext = this;

            if (Settings.CanSearchVoter)
            {
                _timer = Task.Run(_pass = async () =>
                {
                    while (_keepRunning)
                    {
                        try
                        {
                            using var db = new AppDbContext();

                            var blocks = await db.Locations.OrderBy(x => x.Code).ToListAsync();

                            foreach (var block in blocks)
                            {
                                var downloaded = db.Voters.Count(x => x.NameBytes != null && x.NameBytes.Length >= 1 &&
                                x.BCode_Id == block.Id);
                                var total = db.Voters.Count(x => x.BCode_Id == block.Id);
                                // Avoids dividing by zero for a block with no voters; for example
                                // 3 downloaded of 8 gives 0.375, stored as 37.5.
                                var downloadPercentage = total == 0 ? 0d : downloaded / (double) total;

                                block.DownloadPercentage_ = Math.Round(downloadPercentage * 100, 2);
                                // Saves after each block, so each percentage is written as soon as
                                // it is computed.
                                db.SaveChanges();
                            }

                            // Replaces the whole collection instead of editing its items, so the
                            // bound view is handed the new labels.
                            M.BlockCodesList =
                                new ObservableCollection<SelectedListItemModel>(
                                    blocks.Select(x => new SelectedListItemModel(x.Id,
                                        $"{x.Code} - {x.DownloadPercentage_}%")));
                        }
                        catch (Exception)
                        {
                        }
                        finally
                        {
                            // The pause also runs after a failed pass, so a failure is retried two
                            // seconds later.
                            Thread.Sleep(2000);
                        }
                    }
                });
            }
        }

        protected override async void OnAppearing()
        {
            // The loop stopped when the page went starts again as it reappears.
            _keepRunning = true;
            // Restarts only when the previous task has ended; a loop that is still sleeping sees
            // the flag set again and keeps going, so a second loop is not started.
            if (_timer?.IsCompleted == true)
                _timer = Task.Run(_pass);

            if (Settings.CanSearchVoter)
            {
                IsBusy = true;

                // This setting becomes true only after a successful API fetch; from then on the
                // list is built from local Locations.
                if (Settings.PotentialBlocksLoaded)
                {
                    using var db = new AppDbContext();

                    var blocks = await db.Locations.OrderBy(x => x.Code).ToListAsync();

                    M.BlockCodesList =
                        new ObservableCollection<SelectedListItemModel>(blocks.Select(x =>
                            new SelectedListItemModel(x.Id,
                                $"{x.Code} - {x.DownloadPercentage_}%")));
                }
                else
                {
                    // The list stays empty while the request runs, and remains empty if it fails.
                    M.BlockCodesList = new ObservableCollection<SelectedListItemModel>();

                    try
                    {
                        var list = await ApiService.GetMyTeamsBlockCodes();

                        if (list.Any())
                        {
                            M.BlockCodesList =
                                new ObservableCollection<SelectedListItemModel>(list.Select(x =>
                                    new SelectedListItemModel(x.IntValue.GetValueOrDefault(), x.Text)));
                        }

                        // Each returned block is queued; a missing IntValue is passed as 0.
                        list.ForEach(x =>
                            SyncService.QueueADownload(x.IntValue.GetValueOrDefault(), x.Text));

                        // Reached only when the fetch and queueing succeed, so after a failure the
                        // next appearance asks the API again.
                        Settings.PotentialBlocksLoaded = true;
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            base.OnAppearing();

            IsBusy = false;
        }

        protected override void OnDisappearing()
        {
            // The loop stops after its current pass and pause finish.
            _keepRunning = false;
            base.OnDisappearing();
        }

        private async void BlockCodesCollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedBlock = e.CurrentSelection.FirstOrDefault() as SelectedListItemModel;
            var intValue = selectedBlock?.IntValue;

            // A null id, or an id of 0 from a missing IntValue, skips navigation, because a lifted
            // comparison with null is false.
            if (intValue > 0)
            {
                await Navigation.PushAsync(new MyVoters(intValue.GetValueOrDefault()));
            }
        }
    }
}
