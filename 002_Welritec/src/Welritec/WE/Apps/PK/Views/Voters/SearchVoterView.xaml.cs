/*
 * Finds voters by a typed national ID, first in the local database and then through the REST
 * search endpoint. SearchCommand runs OnSearchVoter, which checks the search permission and
 * removes dashes from the ID. It then requires exactly 13 digits before calling
 * SearchVoterLocally. If nothing is found locally and the device is online, SearchVoter fetches
 * the voters and a download of their block is queued. Any exception raised along the way is shown
 * in an alert with its message.
 */
using Welritec.WE.Apps.Common.EF;
using Welritec.WE.Apps.Common.Services;
using Welritec.WE.Apps.Common.ViewModels.PK;
using Welritec.WE.Apps.Common.ViewModels;
using Welritec.WE.Apps.Helpers;
using Welritec.WE.Common.DTOs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Essentials;
using Welritec.WE.Common.Enums;
using Welritec.WE.Apps.Common.Helpers.REST;
using Microsoft.EntityFrameworkCore;

namespace Welritec.WE.Apps.PK.Views.Voters
{
    using System.Threading.Tasks;

    using Welritec.WE.Apps.Common;

    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchVoterView  :BaseViewModel
    {
        string _cnic;

        public SearchVoterView()
        {
            InitializeComponent();
            SearchCommand = new Command(OnSearchVoter);
            // Keeps the button pill-shaped whenever it resizes. For example, a height of 45 gives
            // 22.5, which Convert.ToInt32 rounds to the even value 22.
            btnSearch.SizeChanged += (e, o) =>
            {
                btnSearch.CornerRadius = Convert.ToInt32(btnSearch.Height / 2);
            };
            // The view is its own binding context, so the XAML binds CNIC and SearchCommand
            // directly.
            BindingContext = this;
        }

        public string CNIC
        {
            get => _cnic;
            set => _cnic = value;
        }

        public ICommand SearchCommand { get; private set; }

        async void OnSearchVoter()
        {
            if (!Settings.CanSearchVoter)
            {
                Popup.Show("آپ کو ووٹر تلاش کرنے کی اجازت نہیں ہے ، براہ کرم اجازت کے لئے حلقہ مینیجر سے رابطہ کریں", "WinElection");
                return;
            }
            if (String.IsNullOrEmpty(CNIC))
            {
                Popup.Show(" 13 ہندسوں پہ مشتمل شناختی کارڈ نمبر درج کریں", "WinElection");
                return;
            }
            IsBusy = true;
            // Removes dashes, for example "35202-1234567-1" becomes "3520212345671". The stripped
            // value is written back to CNIC.
            CNIC = String.Join("", CNIC.Split('-'));
            if (CNIC.Length != 13 || !long.TryParse(CNIC, out long cnic))
            {
                IsBusy = false;
                Popup.Show("شناختی کارڈ نمبردرست نہیں 13 ہندسوں پہ مشتمل نمبر دوبارہ درج کریں", "WinElection");
                return;
            }
            try
            {
                IsBusy = true;
                // A null or empty local result is the signal to fall back to the online search.
                var voters = await SearchVoterLocally(cnic);
                if (voters == null || voters.Count == 0)
                {
                    if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                    {
                        Acr.UserDialogs.UserDialogs.Instance.Toast("No Internet");
                        // Throwing sends control to the catch block, which shows this message in
                        // an alert.
                        throw new Exception("آپ جس ووٹر کو تلاش کرنے کی کوشش کر رہے ہیں وہ آف لائن ڈیٹا میں نہیں ملا۔ آن لائن تلاش کرنے کے لیے براہ کرم اپنا انٹرنیٹ چیک کریں۔");
                    }
                    voters = await SearchVoter(cnic);
                    // If the server returns an empty list, First throws, and the catch block shows
                    // that exception instead.
                    await SyncService.QueueADownload(voters.First().BlockCodeId, voters);
                }

                ObservableCollection<VoterListItemModel> voterListItems = new ObservableCollection<VoterListItemModel>(voters.Select(x => new VoterListItemModel(x)));
                await Navigation.PushAsync(new VoterCardView(voterListItems, cnic));
                IsBusy = false;
            }
            catch (Exception exc)
            {
                // IsBusy is cleared on both the success path and the failure path.
                IsBusy = false;
                await DisplayAlert("", exc.Message, "Ok");
            }

        }



        async Task<List<VoterDTO>> SearchVoter(long cnic)
        {
            return await RestHelper.GetFromJsonAsync<List<VoterDTO>>($"{Constants.Voters.VOTERS_SEARCH}?cnic={cnic}", true);
        }

        async Task<List<VoterDTO>> SearchVoterLocally(long cnic)
        {
            int electionId = Settings.ElectionId;
            var hasUniversalAccess = Settings.HasUniversalAccess;
            using (var context = new AppDbContext())
            {
                
                // Only the first match on NationalId is used. A record with no name bytes counts
                // as not found, so the caller searches online.
                var keyVoter = await context.Voters.FirstOrDefaultAsync(x => x.NationalId == cnic);
                if (keyVoter == null || keyVoter.NameBytes?.Length is null or 0)
                {
                    return null;
                }
                // This exception reaches OnSearchVoter's catch block, so no online search is
                // attempted.
                if (keyVoter.ElectionId != electionId && !hasUniversalAccess)
                {
                    throw new Exception("یہ ووٹر " +keyVoter.UC+ "  کا ہے " );
                }
                // Each local hit logs an access record with the Unix time in milliseconds and zero
                // coordinates. The record is saved before the results are returned.
                context.VoterAccessLogs.Add(new VoterAccessLog()
                {
                    VoterId = keyVoter.Id,
                    UserName = Settings.UserName,
                    TimeStamp = DateTimeOffset.Now.ToUnixTimeMilliseconds(),
                    RecordAccessType = PartyAffiliation.NoOne,
                    SyncStatus = default,
                    Lat = 0,
                    Long_ = 0
                });
                await context.SaveChangesAsync();
                // Returns every voter sharing the key voter's BCode_Id and GNo. Sorting descending
                // on the NationalId match places the searched voter first, because true sorts
                // above false. The rest are then ordered by Gender and SNo.
                return await context.Voters.Where(x => x.BCode_Id == keyVoter.BCode_Id && x.GNo == keyVoter.GNo).OrderByDescending(x => x.NationalId == keyVoter.NationalId).ThenBy(x => x.Gender).ThenBy(x => x.SNo).Select(x => x.ToDTO()).ToListAsync();
            }
        }
    }
}
