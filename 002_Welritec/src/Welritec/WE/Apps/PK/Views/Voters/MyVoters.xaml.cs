/*
 * Lists voters from the local database and opens a voter's card when one is tapped. The class is
 * both the page and its own binding context, so the XAML binds directly to Voters and GotoDetail.
 * Each time the page appears, OnAppearing reloads Voters, either for one block or for the current
 * user's updates. A tap runs GotoDetail, which searches by national id locally first and then on
 * the server. Server results are queued for download before VoterCardView is pushed.
 */
using Welritec.WE.Apps.Common;
using Welritec.WE.Apps.Common.EF;
using Welritec.WE.Apps.Common.Helpers.REST;
using Welritec.WE.Apps.Common.Services;
using Welritec.WE.Apps.Common.ViewModels;
using Welritec.WE.Apps.Common.ViewModels.PK;
using Welritec.WE.Common.Enums;
using Welritec.WE.Common.Exceptions;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Welritec.WE.Apps.PK.Views.Voters
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyVoters: BaseViewModel
    {
        private ObservableCollection<VoterListItemModel> _voters;

        /// <summary>
        /// Replacing the whole collection goes through SetProperty, so the bound list redraws with
        /// the new set.
        /// </summary>
        public ObservableCollection<VoterListItemModel> Voters
        {
            get
            {
                return _voters;
            }
            set
            {
                SetProperty(ref _voters, value);
            }
        }
        private System.Windows.Input.ICommand _gotoDetailCommand;

        public System.Windows.Input.ICommand GotoDetail
        {
            get
            {
                // The command is created on first read and reused after that.
                return _gotoDetailCommand ?? (_gotoDetailCommand = new Command<VoterListItemModel>(GotoDetailPage));
            }
        }

        private void GotoDetailPage(VoterListItemModel m)
        {
            OnSearchVoter(m.NationalId);
        }
       
        /// <summary>
        /// This is async void, so every failure must be caught here; each exit path clears IsBusy.
        /// </summary>
        private async void OnSearchVoter(long cnic)
        {
            IsBusy = true;
            try
            {
                IsBusy = true;
                // A null or empty local result sends the search to the server.
                var voters = await SearchVoterLocally(cnic);
                if (voters == null || voters.Count == 0)
                {
                    voters = await SearchVoter(cnic);
                    // A null server result is checked before Count, so it gets the not-in-system
                    // message too.
                    if (voters == null || voters.Count == 0)
                    {
                        await DisplayAlert("", ".یہ ووٹر سسٹم میں موجود نہیں ہے", "Ok");
                        IsBusy = false;
                        return;
                    }
                    // Server results are queued under the first voter's BlockCodeId so the block
                    // can be stored locally.
                    await SyncService.QueueADownload(voters.First().BlockCodeId, voters);
                }

                var voterItems = new ObservableCollection<VoterListItemModel>(voters.Select(x =>
             {
                 return new VoterListItemModel(x);
             }));
                await Navigation.PushAsync(new VoterCardView(voterItems, cnic));
                IsBusy = false;
            }
            catch (NotFoundException)
            {
                IsBusy = false;
                await DisplayAlert("", "..یہ ووٹر سسٹم میں موجود نہیں ہے", "Ok");
            }
            catch (Exception ex)
            {
                // Any other failure shows its message instead of leaving the page busy.
                IsBusy = false;
                await DisplayAlert("Unable to search Voter", ex.Message, "Ok");

            }
        }

        private async Task<List<Welritec.WE.Common.DTOs.VoterDTO>> SearchVoter(long cnic)
        {
            return await RestHelper.GetFromJsonAsync<List<Welritec.WE.Common.DTOs.VoterDTO>>($"{Constants.Voters.VOTERS_SEARCH}?cnic={cnic}", true);
        }

        private async Task<List<Welritec.WE.Common.DTOs.VoterDTO>> SearchVoterLocally(long cnic)
        {
            using (var context = new AppDbContext())
            {
                // Only the first voter with this national id is used as the key.
                var keyVoter = await context.Voters.FirstOrDefaultAsync(x => x.NationalId == cnic);
                // A record with no name bytes counts as not available locally, so the caller falls
                // back to the server.
                if (keyVoter == null || (keyVoter.NameBytes?.Length ?? 0) == 0)
                    return null;
                // Each local lookup is logged with the user name and a Unix millisecond timestamp;
                // the location is recorded as zero.
                context.VoterAccessLogs.Add(new VoterAccessLog()
                {
                    VoterId = keyVoter.Id,
                    UserName = Helpers.Settings.UserName,
                    TimeStamp = DateTimeOffset.Now.ToUnixTimeMilliseconds(),
                    Lat = 0,
                    Long_ = 0
                });
                await context.SaveChangesAsync();

                // Returns every voter sharing the key voter's BCode_Id and GNo. Sorting descending
                // on the equality puts the searched voter first, because true sorts above false;
                // the rest follow by Gender, then SNo.
                return await context.Voters.Where(x => x.BCode_Id == keyVoter.BCode_Id && x.GNo == keyVoter.GNo)
                    .OrderByDescending(x => x.NationalId == keyVoter.NationalId).ThenBy(x=>x.Gender).ThenBy(x=>x.SNo).Select(x => x.ToDTO()).ToListAsync();
            }
        }
        public MyVoters()
        {
            // BindingContext is set before InitializeComponent, so bindings resolve against this
            // page.
            BindingContext = this;
            InitializeComponent();
        }

        /// <summary>
        /// Zero, the default from the parameterless constructor, selects the current user's voters
        /// in OnAppearing.
        /// </summary>
        public int BlockCodeId { get; set; }

        public MyVoters(int blockCodeId)
        {
            BlockCodeId = blockCodeId;
            BindingContext = this;
            InitializeComponent();
        }

        /// <summary>
        /// IsBusy is set before loading and cleared after it, whether the load succeeds or fails.
        /// </summary>
        protected override async void OnAppearing()
        {
            IsBusy = true;
            base.OnAppearing();
            try
            {
                using (AppDbContext context = new AppDbContext())
                {
                    if (BlockCodeId > 0)
                    {
                        // With a block given, lists voters in that block who were read, hold a
                        // membership, or have previous party 50 (PTI). This is the same 50 the XAML
                        // passes to its "Marked" converter.
                        var voters = await context.Voters.Where(x => x.BCode_Id == BlockCodeId && (x.ReadTimeStamp > 0 || x.MemberShipType > 0 || x.PrviousPartyId == (int)PoliticalParty.PTI)).OrderBy(x => x.BCode_Id).ThenBy(x=>x.Gender).ThenBy(x=>x.SNo).Select(x => x.ToDTO()).ToListAsync();

                        Voters = new ObservableCollection<VoterListItemModel>(voters.Select(x =>
                        {
                            return new VoterListItemModel(x);
                        }));
                    }
                    else
                    {
                        // Without a block, lists the voters whose UpdatedBy matches the signed-in
                        // user name.
                        var voters = await context.Voters.Where(x => x.UpdatedBy == Helpers.Settings.UserName).OrderBy(x => x.BCode_Id).ThenBy(x => x.Gender).ThenBy(x => x.SNo).Select(x => x.ToDTO()).ToListAsync();

                        Voters = new ObservableCollection<VoterListItemModel>(voters.Select(x =>
                        {
                            return new VoterListItemModel(x);
                        }));
                    }
                }
            }
            catch (Exception ex)
            {
                // A load error is shown in a popup, and the list keeps its previous contents.
                Welritec.WE.Apps.Helpers.Popup.Show(ex.Message, "WinElection");
            }
            IsBusy = false;
        }
    }
}
