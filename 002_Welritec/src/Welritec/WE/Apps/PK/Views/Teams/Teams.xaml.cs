/*
 * A page that lists the teams of one event and sends the user's request to join the selected team.
 * The event comes from the constructor and is kept in EventId, so every later load uses it. When
 * the page appears it loads all of the event's teams into M.Items, and each change to the search
 * key loads again with that key. Picking a team calls ApiService.ApplyToJoinTeam through AddToTeam
 * and shows the outcome in an alert. On success it sets the HasTeam setting, moves to the
 * VoteSearch route and pops to the navigation root.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Welritec.WE.Apps.Common.Helpers;
using Welritec.WE.Apps.Common.ViewModels;
using Welritec.WE.Apps.Common.ViewModels.Teams;
using Welritec.WE.Apps.Helpers.REST;
using Welritec.WE.Common.DTOs;
using Welritec.WE.Common.Features.Team.DTOs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Welritec.WE.Apps.PK.Views.Teams
{
    /// <summary>
    /// A non-generic base that fixes the model type to TeamsModel and the service type to
    /// TeamService for the page.
    /// </summary>
    public abstract class TeamsViewModel : AdminViewModelV2<TeamsModel, Common.Services.Features.Teams.TeamService>
    {
        protected TeamsViewModel()
        {

        }
    }

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeamsView : TeamsViewModel
    {
        public int EventId { get; set; }


        public TeamsView(int eventId)
        {
            EventId = eventId;
            InitializeComponent();

            // XAML bindings resolve against the page itself, so they can reach M and IsBusy.
            BindingContext = this;
            // Every edit of the search entry triggers a new request, and replies are not ordered;
            // a reply for a key the user has since changed is dropped, so a slower earlier reply
            // can't overwrite a later one. A failed request is shown in an alert.
            M.PropertyChanged += async (p, q) => 
            { 
                if (q.PropertyName == nameof(M.SearchKey)) 
                {
                    var searchKey = M.SearchKey;
                    try
                    {
                        var items = await GetTeamsUnderEvent(EventId, searchKey);
                        if (searchKey == M.SearchKey)
                            M.Items = items;
                    }
                    catch (Exception ex)
                    {
                        await DisplayAlert("Message", ex.Message, "Ok");
                    }
                }
            };
        }

        protected async override void OnAppearing()
        {
            try
            {
                IsBusy = true;    
                M.Items = await GetTeamsUnderEvent(EventId);
            }
            catch (Exception ex)
            {
                await DisplayAlert("Message", ex.Message, "Ok");
            }
            // Set after the catch, so the busy flag is cleared whether or not the load failed.
            IsBusy = false;

            base.OnAppearing();
        }

        protected override TeamsModel CreateModel()
            => new TeamsModel();

        /// <summary>
        /// Returns "1" when ApplyToJoinTeam returns a positive number and "0" otherwise; for
        /// example, 0 or -1 gives "0".
        /// </summary>
        public async Task<string> AddToTeam(TeamsDto teamsDto)
        {
            using (HttpClient client = Api.CreateHttpClient(true))
            {
                if (await ApiService.ApplyToJoinTeam(teamsDto) > 0)
                 return "1";
                else return "0";
            }
        }

        private async Task<ObservableCollection<SelectedListItemDto>> GetTeamsUnderEvent(int eventId, string searchKey = null)
        {        
            // OnAppearing passes no key, so searchKey is null there.
            return new ObservableCollection<SelectedListItemDto>(await ApiService.GetTeams(eventId, searchKey));
        }

        private async void TeamsListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A selection that is not a SelectedListItemDto also becomes null after the cast.
            M.SelectedTeam = e.CurrentSelection.FirstOrDefault() as SelectedListItemDto;        
            // A cleared selection does nothing.
            if (M.SelectedTeam == null)
                return;

            IsBusy = true;

            var item = new TeamsDto()
            {
                TeamId = M.SelectedTeam.IntValue.GetValueOrDefault(),
                EventId = EventId,
            };

            try
            {
                var result = await AddToTeam(item);

                if (result == "1")
                {
                    await DisplayAlert("Message", $"{M.SelectedTeam.Text} میں کام کرنے کے لئے آپ کی درخواست موصول ہوگئی ہے ، منظور ہونے پر آپ کو مطلع کیا جائے گا ", "Ok");
                    // The setting is written before navigation, so it is set even if a navigation
                    // step fails.
                    Helpers.Settings.HasTeam = true;
                    await Shell.Current.GoToAsync("//VoteSearch");
                    await Navigation.PopToRootAsync();
                }
                else await DisplayAlert("Message", $"{M.SelectedTeam.Text} میں کام کرنے کے لئے آپ کی درخواست قبول نہیں ہوئی", "Ok");
            }
            catch (Exception ex)
            {
                await DisplayAlert("Message", ex.Message, "Ok");
            }

            // Reached after success, refusal or exception. The early return above happens before
            // IsBusy is set, so that path needs no reset.
            IsBusy = false;
        }
    }
}
