/*
 * Backs a voter card view whose commands act on a list of voter items, with the page itself as the
 * binding source. The constructor stores the items and one national id, then wires party, phone
 * and WhatsApp commands before binding. Party and phone updates look up the stored Voter row by
 * NationalId in a fresh AppDbContext, write the new value with a millisecond timestamp, and copy
 * it onto the list item only after the save reports written rows. IsBusy is raised around each
 * save, and failures surface as a toast or an alert. The detail command switches item visibility
 * using IsDetailCommandVisible.
 */
using Welritec.WE.Apps.Common.EF;
using Welritec.WE.Apps.Common.ViewModels;
using Welritec.WE.Apps.Common.Converters;
using Welritec.WE.Apps.Common;
using Welritec.WE.Apps.Common.ViewModels.PK;
using Welritec.WE.Apps.Helpers;
using Welritec.WE.Common.Enums;
using Microsoft.EntityFrameworkCore;
using Syncfusion.SfChart.XForms;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Welritec.WE.Apps.PK.Views.AppUIs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

	public partial class VoterCard : Welritec.WE.Apps.Common.ViewModels.BaseViewModel
	{
        private static Task _locationUpdateTask;
        private ObservableCollection<VoterListItemModel> _voters;

        public ObservableCollection<VoterListItemModel> Voters
        {
            get => _voters;
            set => SetProperty(ref _voters, value);
        }

        private bool _isDetailCommandVisible;

        /// <summary>
        /// Read by OnSeeDetail: while true, the next detail tap shows every voter, and that tap
        /// then clears it.
        /// </summary>
        public bool IsDetailCommandVisible
        {
            get => _isDetailCommandVisible;
            set => SetProperty(ref _isDetailCommandVisible, value);
        }
        public System.Windows.Input.ICommand SeeDetailCommand { get; private set; }

        public System.Windows.Input.ICommand PartyAffiliationProCommand { get; private set; }
        public System.Windows.Input.ICommand PartyAffiliationAgainstCommand { get; private set; }
        public System.Windows.Input.ICommand PartyAffiliationNeutralCommand { get; private set; }
        public System.Windows.Input.ICommand PartyAffiliationPMLNCommand { get; private set; }
        public System.Windows.Input.ICommand PartyAffiliationJICommand { get; private set; }
        public System.Windows.Input.ICommand PartyAffiliationPPPCommand { get; private set; }
        public System.Windows.Input.ICommand PartyAffiliationJUIFCommand { get; private set; }
        public System.Windows.Input.ICommand PartyAffiliationANPCommand { get; private set; }
        public System.Windows.Input.ICommand PartyAffiliationOtherCommand { get; set; }

        public System.Windows.Input.ICommand UpdatePhoneCommand { get; private set; }
        public System.Windows.Input.ICommand DialCommand { get; private set; }
        public System.Windows.Input.ICommand MessageCommand { get; set; }
        public System.Windows.Input.ICommand WhatsAppMessageCommand { get; set; }
        public System.Windows.Input.ICommand VotePollCommand { get; private set; }

        private VoterCard SearchResultPage;
        private CollectionView VoterListView;

        /// <summary>
        /// Registers this instance as Current before loading the XAML; this path sets no commands,
        /// voters or BindingContext.
        /// </summary>
        public VoterCard ()
        {
            Current = this;
            InitializeComponent ();	
        }

        /// <summary>
        /// National id this card was opened for; OnSeeDetail keeps the item with this id visible in
        /// every case.
        /// </summary>
        private long _cnic { get; }
        public VoterCard(ObservableCollection<VoterListItemModel> voters, long cnic)
        {
            InitializeComponent();
            try
            {

                SeeDetailCommand = new Command(OnSeeDetail);
                _cnic = cnic;

                Voters = voters;

                // Each command passes its party id on to be saved; the item takes it once stored.
                PartyAffiliationProCommand = new Command<VoterListItemModel>(async x =>
                { await UpdatePartyAffiliation(x, (int)PoliticalParty.PTI); });
                PartyAffiliationPMLNCommand = new Command<VoterListItemModel>(async x =>
                { await UpdatePartyAffiliation(x, (int)PoliticalParty.PMLN); });
                PartyAffiliationPPPCommand = new Command<VoterListItemModel>(async x =>
                { await UpdatePartyAffiliation(x, (int)PoliticalParty.PPP); });
                PartyAffiliationJICommand = new Command<VoterListItemModel>(async x =>
                { await UpdatePartyAffiliation(x, (int)PoliticalParty.JI); });
                PartyAffiliationJUIFCommand = new Command<VoterListItemModel>(async x =>
                { await UpdatePartyAffiliation(x, (int)PoliticalParty.JUIF); });
                PartyAffiliationANPCommand = new Command<VoterListItemModel>(async x =>
                { await UpdatePartyAffiliation(x, (int)PoliticalParty.ANP); });
                PartyAffiliationOtherCommand = new Command<VoterListItemModel>(async x =>
                { await UpdatePartyAffiliation(x, (int)PoliticalParty.Other); });


                UpdatePhoneCommand = new Command<VoterListItemModel>(async x => { await OnUpdatePhone(x); });
                DialCommand = new Command<VoterListItemModel>(x => { OnDial(x); });
                MessageCommand = new Command<VoterListItemModel>(x => { OnMessage(x); });
                WhatsAppMessageCommand = new Command<VoterListItemModel>(x => { OnWhatsAppMessage(x); });

                // Set last because the command properties raise no change notice, so bindings must
                // first read them once they are all assigned.
                BindingContext = this;
            }
            catch (Exception e)
            {
                // Not waited for: its answer comes on the UI thread this constructor holds.
                DisplayAlert("Errror", e.ToString(), "OK");
            }
        }

        void OnSeeDetail()
        {
            // Example with three voters, one matching _cnic: with the flag true all three become
            // visible; with it false only the match stays visible and the other two are hidden.
            Voters.ForEach(x=> { x.Visible = x.NationalId == _cnic || IsDetailCommandVisible; });

            // Cleared after use, so a repeated tap gives the narrow view unless something sets the
            // flag true again.
            IsDetailCommandVisible = false;
        }

        private async Task UpdatePartyAffiliation(VoterListItemModel info, int partyId)
        {
            IsBusy = true;

            try
            {

                // Each update opens and disposes its own context, so no tracked state carries over
                // between taps.
                using var context = new AppDbContext();

                // When no stored row has this id, nothing is written, the item keeps its old party
                // and no message is shown.
                Voter record = await context.Voters.FirstOrDefaultAsync(x => x.NationalId == info.NationalId);

                if (record != null)
                {
                    record.Party_Id = partyId;
                    // Stamps the change in Unix milliseconds along with the current user name.
                    record.TS = DateTimeOffset.Now.ToUnixTimeMilliseconds();
                    record.UpdatedBy = Settings.UserName;

                    // A save that writes no rows leaves the item unchanged; IsBusy is reset here
                    // because the early return skips the reset at the end.
                    if (await context.SaveChangesAsync() == 0) { Dialogs.Toast(new Acr.UserDialogs.ToastConfig("Cannot update voter").SetDuration(TimeSpan.FromSeconds(4)).SetPosition(Acr.UserDialogs.ToastPosition.Top)); IsBusy = false; return; }
                    else
                    {
                        // The list item is updated only after the database accepted the change, so
                        // the card never shows an unsaved party.
                        info.PartyId = partyId;
                    }
                }
            }
            catch (Exception e)
            {
                // Any lookup or save failure shows its message, then falls through to clear
                // IsBusy.
                await DisplayAlert("Error", e.Message, "Ok");
            }

            IsBusy = false;

        }
        private async Task OnUpdatePhone(VoterListItemModel info)
        {
            // Prefilled with the current number, limited to 11 characters on a numeric keypad. On
            // cancel nothing is saved and no toast is shown; "OK" shows only once the number is
            // saved.
            var result =
                await Dialogs.PromptAsync(new Acr.UserDialogs.PromptConfig().SetMessage("ووٹر کے موبائل نمبر کا اندراج کریں").SetText(info.Phone).SetMaxLength(11).SetInputMode(Acr.UserDialogs.InputType.Number));

            // Ok is false when the prompt is cancelled, in which case neither IsBusy nor the
            // database is touched.
            if (result.Ok == true)
            {
                IsBusy = true;


                try
                {

                    using var context = new AppDbContext();

                    // Same lookup as the party update; a missing row again ends silently with
                    // IsBusy cleared.
                    Voter record = await context.Voters.FirstOrDefaultAsync(x => x.NationalId == info.NationalId);

                    if (record != null)
                    {
                        // The prompt text is stored as typed; only its length and keypad are
                        // limited.
                        record.Phone = result.Value;
                        record.TS = DateTimeOffset.Now.ToUnixTimeMilliseconds();

                        // On zero written rows the toast replaces the "OK" toast and the item
                        // keeps its old number.
                        if (await context.SaveChangesAsync() == 0) { Dialogs.Toast(new Acr.UserDialogs.ToastConfig("Cannot update voter").SetDuration(TimeSpan.FromSeconds(4)).SetPosition(Acr.UserDialogs.ToastPosition.Top)); IsBusy = false; return; }
                        else
                        {
                            info.Phone = result.Value;

                            Dialogs.Toast(new Acr.UserDialogs.ToastConfig("OK").SetDuration(TimeSpan.FromSeconds(3)).SetPosition(Acr.UserDialogs.ToastPosition.Top));
                        }
                    }
                }
                catch (Exception e)
                {
                    await DisplayAlert("Error", e.Message, "Ok");
                }

                // Reached after success, a missing row or a caught error, but not after the
                // zero-rows return, which resets it itself.
                IsBusy = false;
            }
        }

        private void OnDial(VoterListItemModel info)
        {
        }

        private void OnMessage(VoterListItemModel info)
        {
        }

        private void OnWhatsAppMessage(VoterListItemModel info)
        {
            // The stored number is appended after +92 as is; for example 3001234567 gives
            // phone=+923001234567 in the link handed to the platform.
            Device.OpenUri(new System.Uri($"https://api.whatsapp.com/send?phone=+92{info.Phone}&Text=Hello"));
        }

        private void LegendItemTapped(object sender, ChartLegendItemTappedEventArgs e)
        {
        }
    }
    public class voter
    {
        public string Name { get; set; }

    }
}
