/*
 * Serves as its own binding source for the signed-in user's details (name, user name, designation,
 * team, election and access level), and each property setter raises a change notification. The
 * constructor registers navigation routes and then fills these fields from stored settings. It
 * also subscribes to UserProfileDto messages on the default hub, so any profile published later
 * refreshes the displayed values. Two menu handlers navigate: logout clears the sync token and
 * goes to the login route, the profile item goes to the profile route, and both then pop the
 * navigation stack to its root.
 */
using PubSub;
using System;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Welritec.WE.Apps.PK.Views.Voters;
using Welritec.WE.Apps.PK.Views.Teams;
using Welritec.WE.Common.Features.Account.DTOs;
using Welritec.WE.Apps.PK.Views.User;
using Welritec.WE.Apps.PK.Views.AppUIs;
using Welritec.WE.Apps.PK.Views.PotentialVoters;
using Welritec.WE.Apps.PK.Pages;
using Welritec.WE.Apps.Common.Views;
using Welritec.WE.Apps.Common.Views.Account;
using Teams.TeamTabItems;

namespace Welritec.WE.Apps.PK
{
    public partial class AppShell : Shell
    {
        private string _designation;
        private string _team;
        private string _election;
        private string _accessLevel;
        /// <summary>
        /// This is a public auto-property, so writing it directly skips the change notification
        /// that Name raises.
        /// </summary>
        public string _name { get; set; }
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }
        private string _userName { get; set; }
        public string UserName
        {
            get => _userName;
            set
            {
                _userName = value;
                OnPropertyChanged(nameof(UserName));
            }
        }
        public string Designation
        {
            get => _designation;
            set
            {
                _designation = value;
                OnPropertyChanged(nameof(Designation));
            }
        }
        public string Team
        {
            get => _team;
            set
            {
                _team = value;
                OnPropertyChanged(nameof(Team));
            }
        }
        public string Election
        {
            get => _election;
            set
            {
                _election = value;
                OnPropertyChanged(nameof(Election));
            }
        }
        public string AccessLevel
        {
            get => _accessLevel;
            set
            {
                _accessLevel = value;
                OnPropertyChanged(nameof(AccessLevel));
            }
        }

        public AppShell()
        {
            InitializeComponent();
            // Each page is registered under its type name, so callers can navigate with
            // GoToAsync(nameof(Page)).
            Routing.RegisterRoute(nameof(UserTypeSelection), typeof(UserTypeSelection));
            Routing.RegisterRoute(nameof(Users), typeof(Users));
            Routing.RegisterRoute(nameof(Organizations), typeof(Organizations));
            Routing.RegisterRoute(nameof(IdentifiedVoters), typeof(IdentifiedVoters));
            Routing.RegisterRoute(nameof(PotentialVoters), typeof(PotentialVoters));
            Routing.RegisterRoute(nameof(ComplaintListing), typeof(ComplaintListing));
            Routing.RegisterRoute(nameof(ComplaintDetail), typeof(ComplaintDetail));
            Routing.RegisterRoute(nameof(ComplaintRegistration), typeof(ComplaintRegistration));
            Routing.RegisterRoute(nameof(Test), typeof(Test));
            Routing.RegisterRoute(nameof(VoterCard), typeof(VoterCard));
            Routing.RegisterRoute(nameof(TeamTabsPage), typeof(TeamTabsPage));
            // If reading a setting throws, the exception is swallowed: fields assigned before the
            // failure keep their values, and later ones stay null.
            try
            {
                Name = Welritec.WE.Apps.Helpers.Settings.Name;
                UserName = Welritec.WE.Apps.Helpers.Settings.UserName;
                Designation = Welritec.WE.Apps.Helpers.Settings.Designation;
                Team = Welritec.WE.Apps.Helpers.Settings.Team;
                Election = Welritec.WE.Apps.Helpers.Settings.Election;
                // A true flag maps to "Universal Access" and false maps to "Constituency Access";
                // the subscription below uses the same mapping.
                AccessLevel = Welritec.WE.Apps.Helpers.Settings.HasUniversalAccess ? "Universal Access" : "Constituency Access";
            }
            catch { }
            // This is set after the fields are filled, so bindings read the current values when
            // they attach.
            BindingContext = this;
            // Every published UserProfileDto overwrites all six fields, and UserName is taken from
            // the profile's Phno as text.
            Hub.Default.Subscribe<UserProfileDto>(p =>
            {
                Name = p.Name;
                UserName = p.Phno.ToString();
                Designation = p.Designation;
                Team = p.Team;
                Election = p.Election;
                AccessLevel = p.HasUniversalAccess ? "Universal Access" : "Constituency Access";
            });
        }


        async void OnMenuItemClicked(object sender, EventArgs e)
        {
            // The token is cleared first, so it is already gone by the time the login route is
            // shown.
            Welritec.WE.Apps.Helpers.REST.SyncManager.ClearToken();
            // The "//" prefix makes this an absolute route, replacing the current shell location
            // rather than pushing onto it.
            await Shell.Current.GoToAsync("//LoginPage");
            await Navigation.PopToRootAsync();
        }
        async void OnMyProfileClicked(object sender, EventArgs e)
        {
            await Shell.Current.GoToAsync("//ProfilePage");
            await Navigation.PopToRootAsync();
        }
    }
}
