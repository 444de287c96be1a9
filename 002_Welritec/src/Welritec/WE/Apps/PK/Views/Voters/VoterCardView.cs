/*
 * Shows a set of voter cards from a shared list and lets the user edit one voter at a time. At
 * first only the card whose NationalId matches the given number is visible, and the see-detail
 * command reveals the rest. Party marking and phone edits follow the same order. Each one loads
 * the voter row by NationalId in a fresh AppDbContext, changes it and marks it dirty, then saves.
 * After the save it copies the stored values onto the list item, then adds and saves a
 * VoterAccessLog row. A third command downloads a voter PDF and opens the share sheet. IsBusy is
 * set at the start of each of these operations and cleared at the end.
 */
using Acr.UserDialogs;
using Welritec.WE.Apps.Common.EF;
using Welritec.WE.Apps.Common.Helpers.REST;
using Welritec.WE.Apps.Common.ViewModels;
using Welritec.WE.Apps.Common.ViewModels.PK;
using Welritec.WE.Apps.Helpers;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using Welritec.WE.Apps.Common.Helpers;
using Welritec.WE.Common.DTOs;
using Welritec.WE.Common.Enums;
using PubSub;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Welritec.WE.Apps.PK.Views.Voters
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VoterCardView : BaseViewModel
    {
        /// <summary>
        /// Stays null until GetCurrentLocation reads a fix; a failed read leaves the previous value
        /// in place.
        /// </summary>
        Xamarin.Essentials.Location _location = null;
        private static Task _locationUpdateTask;
        ObservableCollection<VoterListItemModel> _voters;
        /// <summary>
        /// The cards bind to this list, and each item's Visible flag decides whether its card is
        /// shown.
        /// </summary>
        public ObservableCollection<VoterListItemModel> Voters
        {
            get { return _voters; }
            set { SetProperty(ref _voters, value); }
        }

        /// <summary>
        /// cnic picks the card shown first: with three voters, only the one whose NationalId equals
        /// cnic gets Visible true.
        /// </summary>
        public VoterCardView(ObservableCollection<VoterListItemModel> voters, long cnic)
        {
            InitializeComponent();

            try
            {
                SeeDetailCommand = new Command(OnSeeDetail);
                _cnic = cnic;
                Voters = voters;
                // If no item matches cnic, no card is visible until OnSeeDetail runs.
                Voters.ForEach(x => x.Visible = x.NationalId == _cnic);
                // Starting true keeps the see-detail button shown, and it makes the first
                // OnSeeDetail call reveal every card.
                IsDetailCommandVisible = true;

                // Each party command takes the bound list item as its parameter and passes the
                // PoliticalParty value cast to int, so all of them share one update path.
                PartyAffiliationProCommand = new Command<VoterListItemModel>(async (x) =>
                {
                    await UpdatePartyAffiliation(x, (int)PoliticalParty.PTI);
                });

                PartyAffiliationPMLNCommand = new Command<VoterListItemModel>(async (x) =>
                {
                    await UpdatePartyAffiliation(x, (int)PoliticalParty.PMLN);
                });

                PartyAffiliationPPPCommand = new Command<VoterListItemModel>(async (x) =>
                {
                    await UpdatePartyAffiliation(x, (int)PoliticalParty.PPP);

                });

                PartyAffiliationJICommand = new Command<VoterListItemModel>(async (x) =>
                {
                    await UpdatePartyAffiliation(x, (int)PoliticalParty.JI);

                });

                PartyAffiliationJUIFCommand = new Command<VoterListItemModel>(async (x) =>
                {
                    await UpdatePartyAffiliation(x, (int)PoliticalParty.JUIF);

                });

                PartyAffiliationANPCommand = new Command<VoterListItemModel>(async (x) =>
                {
                    await UpdatePartyAffiliation(x, (int)PoliticalParty.ANP);

                });

                PartyAffiliationOtherCommand = new Command<VoterListItemModel>(async (x) =>
                {
                    await UpdatePartyAffiliation(x, (int)PoliticalParty.Other);
                });

                UpdatePhoneCommand = new Command<VoterListItemModel>(async (x) => { await OnUpdatePhone(x); });

                DialCommand = new Command<VoterListItemModel>((x) => { OnDial(x); });
                MessageCommand = new Command<VoterListItemModel>((x) => { OnMessage(x); });
                WhatsAppMessageCommand = new Command<VoterListItemModel>((x) => { OnWhatsAppMessage(x); });

                // The command properties are plain auto-properties that raise no change
                // notification, so they must all be assigned before BindingContext is set;
                // otherwise bindings would read null.
                BindingContext = this;

                btnShowFamilyDetails.SizeChanged += (e, o) =>
                {
                    // Half the height gives rounded ends, for example a height of 40 gives a
                    // radius of 20. It runs on every size change because the height is only known
                    // after layout.
                    btnShowFamilyDetails.CornerRadius = Convert.ToInt32(btnShowFamilyDetails.Height / 2);
                };
            }
            catch (Exception ex)
            {
                // Not waited for: its answer comes on the UI thread this constructor holds.
                DisplayAlert("Errror", ex.ToString(), "OK");
            }
        }

        private void SetBackgroundColor(VoterListItemModel voters)
        {
            
        }

        bool _isDetailCommandVisible;
        public bool IsDetailCommandVisible
        {
            get { return _isDetailCommandVisible; }
            set { SetProperty(ref _isDetailCommandVisible, value); }
        }

        public ICommand SeeDetailCommand { get; private set; }
        public ICommand PartyAffiliationProCommand { get; private set; }
        public ICommand PartyAffiliationAgainstCommand { get; private set; }
        public ICommand PartyAffiliationNeutralCommand { get; private set; }
        public ICommand PartyAffiliationPMLNCommand { get; private set; }
        public ICommand PartyAffiliationJICommand { get; private set; }
        public ICommand PartyAffiliationPPPCommand { get; private set; }
        public ICommand PartyAffiliationJUIFCommand { get; private set; }
        public ICommand PartyAffiliationANPCommand { get; private set; }
        public ICommand PartyAffiliationOtherCommand { get; set; }
        public ICommand UpdatePhoneCommand { get; private set; }
        public ICommand DialCommand { get; private set; }
        public ICommand MessageCommand { get; set; }
        public ICommand WhatsAppMessageCommand { get; set; }
        public ICommand VotePollCommand { get; private set; }

        /// <summary>
        /// Set only in the constructor; OnSeeDetail compares against it.
        /// </summary>
        private long _cnic { get; }

        /// <summary>
        /// The first call computes match || true, so every card becomes visible, then it clears the
        /// flag. A later call would compute only match, showing just the matching card again.
        /// </summary>
        void OnSeeDetail()
        {
            Voters.ForEach(x => x.Visible = x.NationalId == _cnic || IsDetailCommandVisible);

            IsDetailCommandVisible = false;
        }

        /// <summary>
        /// Looks up the row by the item's NationalId. If no row is found it does nothing and shows
        /// no message. A row is changed only when no one has claimed it yet or the current user
        /// claimed it; otherwise the user gets a toast and nothing is saved.
        /// </summary>
        async Task UpdatePartyAffiliation(VoterListItemModel listViewModel, int partyId)
        {
            IsBusy = true;
            try
            {
                using (var context = new AppDbContext())
                {
                    var voter = await context.Voters
                        .FirstOrDefaultAsync(x => x.NationalId == listViewModel.NationalId);

                    if (voter != null)
                    {
                        // The first user to mark a voter becomes UpdatedBy, which locks party
                        // marking to that user.
                        if (voter.UpdatedBy == null || voter.UpdatedBy == Settings.UserName)
                        {
                            voter.Party_Id = partyId;
                            // TS holds UTC Unix milliseconds and feeds the UpdatedAt text below;
                            // UpdatesAt holds the same moment as a DateTime.
                            voter.TS = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                            voter.UpdatesAt = DateTime.UtcNow;
                            voter.UserName = Settings.UserName;
                            voter.UpdatedBy = Settings.UserName;
                            // IsDirty set here makes the SyncColor below come out Maroon for every
                            // successful marking.
                            voter.IsDirty = true;

                            // A save count of zero means the row was not written, so the list item
                            // is left unchanged.
                            if ((await context.SaveChangesAsync()) == 0)
                            {
                                Dialogs.Toast(new ToastConfig("Cannot update voter")
                                    .SetDuration(TimeSpan.FromSeconds(4))
                                    .SetPosition(ToastPosition.Top));

                                IsBusy = false;
                                return;
                            }

                            // The list item is updated only after the row is saved, so the card
                            // shows what is stored.
                            listViewModel.PartyId = partyId;
                            listViewModel.UpdatedBy = voter.UpdatedBy != null
                                ? $"By {voter.UpdatedBy}"
                                : null;
                            // The pattern dd-MM-yy hh:mm tt gives a two-digit year and a 12-hour
                            // clock with an AM/PM marker; a TS of 0 or less leaves the text null.
                            listViewModel.UpdatedAt = voter.TS > 0
                                ? $"at {DateTimeOffset.FromUnixTimeMilliseconds(voter.TS):dd-MM-yy hh:mm tt}"
                                : null;
                            listViewModel.SyncColor = voter.IsDirty ? Color.Maroon : Color.Green;

                            //Save the voter access LOG
                            context.VoterAccessLogs.Add(
                                new WE.Apps.Common.EF.VoterAccessLog
                                {
                                    VoterId = voter.Id,
                                    UserName = Settings.UserName,
                                    TimeStamp = DateTimeOffset.Now.ToUnixTimeMilliseconds(),
                                    RecordAccessType = PartyAffiliation.Marking,
                                    SyncStatus = 0,
                                    Lat = 0,
                                    Long_ = 0
                                });

                            // The log row is saved separately after the voter change has been
                            // stored. If this save throws, the party change still stands and the
                            // error goes to the alert below.
                            await context.SaveChangesAsync();
                        }
                        else
                        {
                            // The user who claimed the row stays the owner; this branch changes
                            // neither the row nor the card.
                            Dialogs.Toast(new ToastConfig("اس ووٹر کو دوسرے صارف نے نشان زد کیا ہے۔ آپ اس ووٹر کو اپ ڈیٹ نہیں کر سکتے۔"));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is shown; IsBusy is cleared after the alert is
                // dismissed.
                await DisplayAlert("Error", ex.Message, "Ok");
            }
            // The "Cannot update voter" path clears IsBusy itself before it returns.
            IsBusy = false;
        }

        /// <summary>
        /// The prompt starts from the current phone, takes at most 11 characters and uses a numeric
        /// keyboard. Cancelling leaves IsBusy and the row untouched. Unlike party marking, this
        /// path has no ownership check, so any user can change the phone.
        /// </summary>
        async Task OnUpdatePhone(VoterListItemModel listViewModel)
        {
            var result = await Dialogs.PromptAsync(new PromptConfig()
                .SetMessage("ووٹر کے موبائل نمبر کا اندراج کریں")
                .SetText(listViewModel.Phone)
                .SetMaxLength(11)
                .SetInputMode(InputType.Number));

            if (result.Ok)
            {


                IsBusy = true;
                try
                {

                    using (var context = new AppDbContext())
                    {
                        var voter = await context.Voters
                            .FirstOrDefaultAsync(x => x.NationalId == listViewModel.NationalId, cancellationToken: default);

                        if (voter != null)
                        {
                            voter.TS = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                            voter.UpdatesAt = DateTime.UtcNow;
                            voter.UserName = Settings.UserName;
                            voter.IsDirty = true;
                            // The value is stored as typed; the prompt's 11-character limit is the
                            // only limit applied here.
                            voter.Phone = result.Value;
                            // UpdatedBy is filled only when empty, so the first user to edit the
                            // row stays recorded, even after a later phone edit by someone else.
                            if (voter.UpdatedBy == null)
                            {
                                voter.UpdatedBy = Settings.UserName;
                            }

                            if ((await context.SaveChangesAsync(cancellationToken: default)) == 0)
                            {
                                Dialogs.Toast(new ToastConfig("Cannot update voter")
                                    .SetDuration(TimeSpan.FromSeconds(4))
                                    .SetPosition(ToastPosition.Top));

                                IsBusy = false;
                                return;
                            }


                            // The card gets the new number only after the row save has counted at
                            // least one change.
                            listViewModel.Phone = result.Value;

                            listViewModel.UpdatedBy = voter.UpdatedBy != null
                                ? $"By {voter.UpdatedBy}"
                                : null;
                            listViewModel.UpdatedAt = voter.TS > 0
                                ? $"at {DateTimeOffset.FromUnixTimeMilliseconds(voter.TS):dd-MM-yy hh:mm tt}"
                                : null;
                            listViewModel.SyncColor = voter.IsDirty
                                ? Color.Maroon
                                : Color.Green;

                            //Save the voter access LOG
                            context.VoterAccessLogs.Add(
                                 new WE.Apps.Common.EF.VoterAccessLog
                                 {
                                     VoterId = voter.Id,
                                     UserName = Settings.UserName,
                                     TimeStamp = DateTimeOffset.Now.ToUnixTimeMilliseconds(),
                                     RecordAccessType = PartyAffiliation.PhoneUpdate,
                                     SyncStatus = 0,
                                     Lat = 0,
                                     Long_ = 0
                                 });

                            await context.SaveChangesAsync();

                            // The success toast appears only after both the voter save and the log
                            // save have finished.
                            Dialogs.Toast(new ToastConfig("OK")
                                .SetDuration(TimeSpan.FromSeconds(3))
                                .SetPosition(ToastPosition.Top));
                        }
                    }
                }
                catch (Exception ex)
                {
                    await DisplayAlert("Error", ex.Message, "Ok");
                }

                // This line runs even after an error alert; the zero-count path clears IsBusy
                // before it returns early.
                IsBusy = false;
            }
        }

        void OnDial(VoterListItemModel info)
        {
           
        }

        void OnMessage(VoterListItemModel info)
        {
          
        }

        /// <summary>
        /// It is async void because the command calls it directly. Every failure, including a
        /// missing PDF, is caught inside and shown as an alert, so nothing escapes to the caller.
        /// </summary>
        async void OnWhatsAppMessage(VoterListItemModel info)
        {
            
            IsBusy = true;
            try
            {

                var result =
                    await RestHelper.GetFromJsonAsync<FileModelDTO>(
                        $"voters/getvoterparchibytesforpdf?cnic={info.NationalId}", true);

                // A null response, null Data or an empty byte array all fail this test and lead to
                // the thrown message, which the catch below shows.
                if (result?.Data?.Length > 0)
                {
                    const string pdfFilename = "WE_VoterParchi.pdf";

                    var pdfPath = Path.Combine(FileSystem.CacheDirectory, pdfFilename);
                    // The fixed file name means each share overwrites the PDF written for the
                    // previous voter.
                    File.WriteAllBytes(pdfPath, result.Data);

                    // The share sheet lets the user pick the target app. Title comes from the base
                    // view model.
                    await Share.RequestAsync(new ShareFileRequest
                    {

                        Title = Title,
                        File = new ShareFile(pdfPath)
                    });
                }
                else
                    throw new Exception("please check your internet!");

            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "Ok");
            }

            IsBusy = false;
        }

        //	Get current position
        /// <summary>
        /// Loops forever, so the returned task never completes; _location holds the most recent fix
        /// that was read.
        /// </summary>
        private async Task GetCurrentLocation()
        {
            // Each read asks for medium accuracy with a 5-second timeout. Permission and other
            // errors are swallowed, so the loop keeps running.
            while (true)
            {
                try
                {
                    var request = new GeolocationRequest(GeolocationAccuracy.Medium, TimeSpan.FromSeconds(5));
                    _location = await Xamarin.Essentials.Geolocation.GetLocationAsync(request);
                }
                catch (PermissionException)
                {
                }
                catch (Exception)
                {
                }

                // After each attempt, successful or not, the next read waits 15 minutes.
                await Task.Delay(TimeSpan.FromMinutes(15));
            }
        }
    }
}
