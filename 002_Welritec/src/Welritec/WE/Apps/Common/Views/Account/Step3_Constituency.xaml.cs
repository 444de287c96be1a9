/*
 * Drives a registration step where the user picks a House constituency and then a polling station.
 * OnAppearing first caches House-tier geolocations, then sets M.AccessLevel; the M_PropertyChanged
 * handler reacts by filling Constituencies from that cache. A change to M.SelectedConstituency
 * makes the same handler load the polling stations under it. When data is posted, the chosen codes
 * and ids go into Settings, the user profile is fetched, and the results are published on the
 * PubSub hub.
 */
using Acr.UserDialogs;

using Welritec.WE.Apps.Common.Helpers.REST;
using Welritec.WE.Apps.Common.Models;
using Welritec.WE.Apps.Common.Models.Login;
using Welritec.WE.Apps.Helpers;
using Welritec.WE.Apps.Helpers.REST;
using Welritec.WE.Common;
using Welritec.WE.Common.DTOs;
using Welritec.WE.Common.Enums;
using Welritec.WE.Common.Features.Account.DTOs;

using PubSub;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace  Welritec.WE.Apps.Common.Views.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Constituency : ConstituencyViewModel
    {       
        /// <summary>
        /// Backing field for PollingStations, so that replacing the collection goes through
        /// SetProperty.
        /// </summary>
        private ObservableCollection<GeolocationModel> _pollingStations;

        /// <summary>
        /// Stays null until a constituency load succeeds, and a failed reload keeps the previous
        /// list. Constituencies is rebuilt from it rather than from a fresh request.
        /// </summary>
        private List<GeolocationDTO> CachedGeoLocations;
       

        public Constituency()            
        {
            BindingContext = this;

            Constituencies = new ObservableCollection<GeolocationModel>();

            PollingStations = new ObservableCollection<GeolocationModel>();
            this.RefreshConstituenciesCommand = new Command(async () => await LoadConstituencyList());

            // Runs after Constituencies and the refresh command are set, since neither notifies.
            InitializeComponent();

            // Both selections must be set by this point, because their Code and Id are read
            // without null checks.
            OnDataPosted = async () =>
            {
                Settings.PollingStation = M.SelectedPollingStation.Code;
                Settings.Constituency= M.SelectedConstituency.Code;
                Settings.PollingStationId = M.SelectedPollingStation.Id;
                Settings.ConstituencyId = M.SelectedConstituency.Id;

                ApiResult<UserProfileDto> result = await RestHelper.Get<UserProfileDto, DeviceTokenQuery>(Constants.Account.GETPROFILE, 
                    new DeviceTokenQuery(Settings.DeviceToken), true);

                // The profile is stored and published only when the call returns OK with a
                // non-null R. A failed lookup still lets the code below run.
                if (result.Status == Welritec.WE.Common.DTOs.Status.OK && result.R != null)
                {
                    Settings.SetUserProperties(result.R);
                    PubSub.Hub.Default.Publish(result.R);
                }
                
                // The page itself is published whether or not the profile lookup succeeded.
                PubSub.Hub.Default.Publish(this);
            };

        }


        protected override async void OnAppearing()
        {
            frame.Margin = new Thickness(20, DpiFactor, 20, 0);
            InitProgressBar(this.stepProgressBar);

            // This is awaited so the cache is filled before the AccessLevel assignment below
            // triggers the filter that reads it.
            await LoadConstituencyList();

            M.AccessLevel = ElectoralTierLevel.House;

            base.OnAppearing();
        }

        public Command RefreshConstituenciesCommand { get; }

        public ObservableCollection<GeolocationModel> PollingStations
        {
            get => _pollingStations;
            set => SetProperty(ref _pollingStations , value);
        }

        public ObservableCollection<GeolocationModel> Constituencies { get; }

        public override Task PostData(UserLocationInfoModel dataModel)
        {
            return Task.CompletedTask;
        }

        async Task LoadConstituencyList()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Dialogs.ShowLoading("Loading data... ", MaskType.None);
            });

            // Requests House-tier entries with parent id 0.
            var list = await UserGeoLocation.GetConstituencies(ElectoralTierLevel.House, 0);
                
                
            // On failure the loading dialog is hidden and CachedGeoLocations keeps its previous
            // value.
            if (list.Status != Welritec.WE.Common.DTOs.Status.OK)
            {
                IsBusy = false;
                Device.BeginInvokeOnMainThread(() =>
                {
                    Dialogs.HideLoading();
                });
                return;
            }

            CachedGeoLocations = list.R;

            Device.BeginInvokeOnMainThread(() =>
            {                     
                Dialogs.HideLoading();
            });
        }


        async Task LoadPollingStations(long? parentId)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Dialogs.ShowLoading("Loading Poll locations... ", MaskType.None);
            });

            // Fetches PollingDistrict entries whose parent is the chosen constituency id.
            var list = await UserGeoLocation.GetConstituencies(ElectoralTierLevel.PollingDistrict, parentId);


            if (list.Status != Welritec.WE.Common.DTOs.Status.OK)
            {
                IsBusy = false;
                Device.BeginInvokeOnMainThread(() =>
                {
                    Dialogs.HideLoading();
                });
                return;
            }

            Device.BeginInvokeOnMainThread(() =>
            {
                PollingStations.Clear();
                // Each station shows its code and name together, so Code "012" with Name "North"
                // becomes "012 North". A null R leaves the list empty after the Clear.
                list.R?.Select(x => new GeolocationModel { Id = x.Id, Code = $"{x.Code} {x.Name}" }).ToList().ForEach(PollingStations.Add);
                Dialogs.HideLoading();
            });
        }

        protected override UserLocationInfoModel CreateModel()
        {
            var item = new UserLocationInfoModel();

            // Subscribing here is what routes AccessLevel and SelectedConstituency changes on the
            // created model into M_PropertyChanged.
            item.PropertyChanged += M_PropertyChanged;

            return item;
        }

        async void M_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(e.PropertyName == nameof(M.AccessLevel))
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    Constituencies.Clear();

                    // Only cached entries whose Type equals the current access level are kept. If
                    // nothing is cached yet, the list stays empty.
                    CachedGeoLocations?.Where(g => g.Type == M.AccessLevel)
                                        .Select(x => new GeolocationModel { Id = x.Id, Code = x.Code, GeolocationType = x.Type })
                                        .ToList()
                                        .ForEach(Constituencies.Add);
                });
                
            }
            else if(e.PropertyName == nameof(M.SelectedConstituency))
            {
                // The handler is async void, so a fault from the load is not observed by whatever
                // raised the event.
                await LoadPollingStations(M.SelectedConstituency.Id);
            }
        }
    }
}
