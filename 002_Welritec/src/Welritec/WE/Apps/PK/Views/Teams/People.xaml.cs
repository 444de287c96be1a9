/*
 * Lets the user choose a person to fill one position on a team. When the page appears, it loads
 * the team's applied members, keeping one entry per Value. A search adds matching people to the
 * same list. Selecting a person appoints them, either as an applicant or as a searched person.
 * M.People is the list both loaders fill, and the ids set in the constructor are read back when an
 * appointment is made.
 */
using Welritec.WE.Apps.Common.Models.Teams;
using Welritec.WE.Common.Features.Team.DTOs;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Welritec.WE.Apps.PK.Views.Teams
{
    /// <summary>
    /// Represents the code-behind class for the People XAML page.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class People : PeopleViewModel
    {
        /// <summary>
        /// Set once by the constructor; the selection handler copies these ids into the appointment
        /// DTOs.
        /// </summary>
        public int PositionId { get; set; }
        public int PositionTemplateId { get; set; }
        public string PositionName { get; set; }
        public int TeamId { get; set; }

        public People (int positionId, string positionName, int teamId, int positionTemplateId)
        {
            // The page is set as its own binding context before the XAML loads, so bindings
            // declared there resolve against this page.
            BindingContext = this;
            InitializeComponent();
            PositionLabel.Text = positionName;
            PositionName = positionName;
            TeamId = teamId;
            PositionId = positionId;
            PositionTemplateId = positionTemplateId;
        }
        protected override async void OnAppearing()
        {
            IsBusy = true;
            base.OnAppearing();
            try
            {
                var selectedList = await ApiService.GetAppliedMemberOfTeam(TeamId);
                // Entries sharing a Value collapse to the first one, so two rows with the same
                // Value yield a single row.
                var list = selectedList.ToList().GroupBy(x => x.Value)
                           .Select(x => x.First());

                // With no applied members, M.People is left as it was; otherwise it is replaced,
                // which drops any earlier search results each time the page reappears.
                if (list.Any())
                {
                    M.People = new ObservableCollection<PeopleListViewModel>();
                    foreach (var detail in list)
                    {
                        // A missing IntValue becomes id 0. A name over 100 characters, say 150,
                        // sets IsNameImage and clears IsNameStr; a null name clears IsNameImage
                        // and sets IsNameStr.
                        M.People.Add(new PeopleListViewModel
                        {
                            Id = detail.IntValue ?? 0,
                            Name = detail.Text,
                            UserName = detail.AdditionalValue,
                            IsNameImage = detail.Text?.Count() > 100,
                            IsNameStr = !(detail.Text?.Count() > 100)
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "Ok");
            }
            // Reached after success or a caught error, so the busy flag is always cleared.
            IsBusy = false;
        }
        private async void SearchPerson_Clicked(object sender, EventArgs e)
        {
            IsBusy = true;
            try
            {
                var personModels = await ApiService.SearchPeople(M.SearchKey);
                if (personModels.Any())
                {
                    // The collection is created only if the page has not built one yet. Results
                    // are appended, so repeated searches add to the list rather than replacing it.
                    M.People ??= new ObservableCollection<PeopleListViewModel>();
                    foreach (var person in personModels)
                    {
                        M.People.Add(new PeopleListViewModel
                        {
                            Id = person.PersonId,
                            UserName = person.UserName,
                            IsNameImage = person.Name?.Count() > 100,
                            IsNameStr = !(person.Name?.Count() > 100),
                            Name = person.Name
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "Ok");
            }
            IsBusy = false;
        }
        private async void CollectionListOfPeople_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            IsBusy = true;
            try
            {
                // With nothing selected the id is null, and GetValueOrDefault below turns it into
                // 0 before it is sent.
                var selectedPersonId = (e.CurrentSelection.FirstOrDefault() as PeopleListViewModel)?.Id;
                var appointDto = new TeamsDto
                {
                    PersonId = selectedPersonId.GetValueOrDefault(),
                    TeamId = TeamId,
                    PositionId = PositionId
                };
                // Whether the person applied decides which API records the appointment and which
                // DTO it receives.
                var hasApplied = await ApiService.IsPersonAppliedForTeam(selectedPersonId.GetValueOrDefault(), TeamId);
                int appointed;
                if (hasApplied)
                {
                    appointed = await ApiService.AppointAppliedMemberToPosition(appointDto);
                }
                else
                {
                    var personDto = new PersonPositionDto
                    {
                        PersonId = selectedPersonId.GetValueOrDefault(),
                        PositionId = PositionId,
                        PositionTemplateId = PositionTemplateId
                    };
                    appointed = await ApiService.AppointSearchedPerson(personDto);
                }
                // A result of zero or less counts as failure; throwing sends its message to the
                // catch, and the page stays open.
                if (appointed <= 0)
                    throw new Exception("منتخب رکن کو مقرر نہیں کیا جا سکا۔");
                await DisplayAlert("Success", "منتخب رکن کامیابی کے ساتھ مقرر کر دیا گیا ہے۔", "Ok");
                // Only after a successful appointment does the page close and return to the
                // previous one.
                await Navigation.PopAsync();
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "Ok");
            }
            IsBusy = false;
        }
    }
}
