/*
 * Drives the team pages on the phone against the in-process server and checks the screens, the
 * dialogs and the server's store. Row finds a list row by text on the printed screen. Do runs a
 * command and waits while the page shows "busy...". Labels and Lists walk the live page's logical
 * tree on the UI thread for checks the text cannot show. Several tests change the store while a
 * page is open, then leave and come back through the flyout, so the page reloads and shows the
 * change.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Welritec.Stubs.Phone;
using Welritec.WE.Apps.PK.Views.Teams;
using Xamarin.Forms;
using Xunit;

namespace Welritec.Tests
{
    /// <summary>
    /// Jobs 12 to 15: My Teams, joining a team, the team summary and its positions, appointing a
    /// member; driven through the team pages on the phone against the in-process server.
    /// </summary>
    [Collection("app")]
    public class TeamTests : AppTest
    {
        const string Member = "03111234567";     // Bilal Ahmed: PS team member of team 1, camp in-charge of PD-101

        /// <summary>The number of the list row (its "item" line) that holds the text.</summary>
        static int Row(string text)
        {
            // Takes every line before the first one that holds the text and keeps the numbered
            // "item" lines among them; the last of these is the row the text sits under. Example:
            // "[3] item" then "[4] label: X" gives Row("X") = 3. If the text is absent, every line
            // is kept and the screen's last item row is returned; with no item rows, Last throws.
            var lines = Screen.Split('\n').TakeWhile(l => !l.Contains(text)).Where(l => l.TrimStart().StartsWith("[") && l.Contains("] item "));
            var line = lines.Last().TrimStart();
            return int.Parse(line.Substring(1, line.IndexOf(']') - 1));
        }

        /// <summary>
        /// Walks the logical children depth first and collects every Label at any depth; a Label's
        /// own children are not searched.
        /// </summary>
        static IEnumerable<Label> Labels(Element e) =>
            ((IElementController)e).LogicalChildren.SelectMany(c => c is Label l ? new[] { l } : Labels(c));

        /// <summary>Runs the command, then waits while the page shows itself busy (its calls under way).</summary>
        static string Do(string command)
        {
            var screen = Phone.Command(command);
            // Polls at most 100 times, 100 ms apart, so a page stuck busy returns after about 10 s
            // with "busy..." still on screen.
            for (int i = 0; i < 100 && screen.Contains("busy..."); i++)
            {
                Thread.Sleep(100);
                screen = Screen;
            }
            return screen;
        }

        static string LastDialog => Phone.DialogsShown.Last();

        /// <summary>Goes to Vote Search and back to My Teams through the flyout, so the team page on top appears again.</summary>
        static string AwayAndBack()
        {
            // Each step goes through Do, so each page finishes loading before the next command.
            Phone.Command("flyout");   // lists this app's flyout items
            Do("flyout 1");
            return Do("flyout 4");
        }

        /// <summary>
        /// Collects every list that supports selection at any depth, as Labels does for labels.
        /// </summary>
        static IEnumerable<SelectableItemsView> Lists(Element e) =>
            ((IElementController)e).LogicalChildren.SelectMany(c => c is SelectableItemsView l ? new[] { l } : Lists(c));

        /// <summary>Clears the selection of the lists on the screen, as a list dropping its selection does.</summary>
        static string ClearSelection()
        {
            // Runs on the UI thread because setting SelectedItem to null fires each list's
            // selection handlers, which must then do nothing.
            Phone.Run(() => { foreach (var list in Lists(Shell.Current.CurrentPage)) list.SelectedItem = null; });
            // "show" prints the screen again after the handlers have run.
            return Do("show");
        }

        /// <summary>Signs in as the team manager and opens the summary of team 1 from My Teams.</summary>
        void OpenSummary()
        {
            SignIn(CompleteUser);
            Launch();
            Do("go //Teams");
            // Team 1 is the team this user manages, so its row opens TeamsSummary.
            Do($"tap {Row("PS Team Mozang and Sanda")}");
        }

        [Fact]
        public void My_teams_lists_the_users_teams_and_a_managed_team_opens_its_summary()
        {
            SignIn(CompleteUser);
            Launch();
            var screen = Do("go //Teams");
            Assert.Contains("(MyTeams", screen);
            Assert.Contains("PS Team Mozang and Sanda", screen);
            Assert.Contains("PS Campaign Coordinator", screen);
            // The appointment date prints as day, short month and year.
            Assert.Contains("05 Jan 2024", screen);
            Assert.Contains("button: Manage Team", screen);
            // The approved status shows in green.
            var color = Phone.Run(() => Labels(Shell.Current.CurrentPage).First(l => l.Text == "Approved").TextColor);
            // Phone.Run returns the value read on the UI thread, so the colour can be compared
            // here.
            Assert.Equal(Color.SeaGreen, color);

            Assert.Contains("(TeamsSummary", Do($"tap {Row("PS Team Mozang and Sanda")}"));
        }

        [Fact]
        public void A_team_the_user_does_not_manage_opens_nothing()
        {
            SignIn(Member);
            Launch();
            Do("go //Teams");
            // This user is only a member of that team, so tapping it leaves My Teams on screen.
            Assert.Contains("(MyTeams", Do($"tap {Row("Polling Day Team PD-101")}"));
        }

        [Fact]
        public void A_user_joins_a_team_from_active_events()
        {
            SignIn(Member);
            Launch();
            Do("go //ActiveEvents");
            // Typing into the search field filters events by name, dropping the other election.
            var events = Do($"type {Element("Enter Election Name")} By-Election");
            Assert.DoesNotContain("General Election", events);
            Do($"tap {Row("By-Election 2025")}");
            // The lower-case query "civil" still finds the Civil Lines team.
            var teams = Do($"type {Element("Enter Team Name")} civil");
            Assert.Contains("(TeamsView", teams);
            Assert.Contains("PS Team Civil Lines", teams);

            Phone.Answers.Enqueue("Ok");
            // The queued "Ok" answers the dialog naming the team; after it the app returns to
            // VoteSearch.
            var after = Do($"tap {Row("PS Team Civil Lines")}");

            Assert.Contains("PS Team Civil Lines میں کام کرنے کے لئے آپ کی درخواست موصول ہوگئی ہے", LastDialog);
            Assert.Contains("//VoteSearch", after);
            // Person 2 is the signed-in member; team 4 is the team just applied to.
            Assert.Contains(Store.Applications, a => a.PersonId == 2 && a.TeamId == 4);
        }

        [Fact]
        public void A_refused_application_says_so_and_stays_on_the_teams()
        {
            SignIn(Member);
            Launch();
            Do("go //ActiveEvents");
            Do($"tap {Row("General Election 2024")}");

            Phone.Answers.Enqueue("Ok");
            // The member already belongs to team 1, so the application is refused, the page stays
            // and nothing is stored.
            var after = Do($"tap {Row("PS Team Mozang and Sanda")}");

            Assert.Contains("PS Team Mozang and Sanda میں کام کرنے کے لئے آپ کی درخواست قبول نہیں ہوئی", LastDialog);
            Assert.Contains("(TeamsView", after);
            Assert.DoesNotContain(Store.Applications, a => a.PersonId == 2);

            // The selection cleared afterwards applies to nothing and leaves the page idle.
            int crashes = Phone.Crashes.Count;
            // The cleared selection must not send anything or leave the page busy.
            var cleared = ClearSelection();
            Assert.Contains("(TeamsView", cleared);
            Assert.DoesNotContain("busy...", cleared);
            Assert.Equal(crashes, Phone.Crashes.Count);
        }

        [Fact]
        public void A_failed_search_of_events_or_teams_shows_its_error()
        {
            int crashes = Phone.Crashes.Count;
            SignIn(Member);
            Launch();
            Do("go //ActiveEvents");
            Do($"tap {Row("General Election 2024")}");
            // With the server stopped, each call fails with a refused connection, and its message
            // is shown in a dialog.
            Server.StopAsync().GetAwaiter().GetResult();   // the network is gone

            Phone.Answers.Enqueue("Ok");
            Do($"type {Element("Enter Team Name")} civil");
            Assert.Contains("Connection refused", LastDialog);
            // Going back reloads the events and fails too, so this answer is used before the
            // search below.
            Phone.Answers.Enqueue("Ok");   // the events' reload on going back fails too
            Do("back");
            int dialogs = Phone.DialogsShown.Count;
            Phone.Answers.Enqueue("Ok");
            Assert.Contains("(ActiveEvents", Do($"type {Element("Enter Election Name")} By"));
            // Exactly one new dialog comes from the failed event search.
            Assert.Equal(dialogs + 1, Phone.DialogsShown.Count);
            Assert.Contains("Connection refused", LastDialog);
            Assert.Equal(crashes, Phone.Crashes.Count);
        }

        [Fact]
        public void A_manager_sees_the_summary_a_stations_positions_and_a_polling_day_team()
        {
            OpenSummary();
            var summary = Screen;
            Assert.Contains("label: 2\n", summary);   // members
            Assert.Contains("label: 6\n", summary);   // vacant
            Assert.Contains("label: 1\n", summary);   // applied
            // Three stations are listed.
            Assert.Contains("list: 3 items", summary);
            Assert.Contains("Govt. Girls High School Sanda", summary);

            // Tapping a station opens its positions with the members shown first.
            var members = Do($"tap {Row("Govt. Boys High School Mozang")}");
            Assert.Contains("(TeamPositions", members);
            Assert.Contains("Bilal Ahmed", members);
            Assert.Contains("03111234567", members);
            // This tab lists the station's vacant posts.
            var vacant = Do($"tap {Element("خالی اسامیاں")}");
            Assert.Contains("PS Team Member", vacant);
            Assert.Contains("PS Coordinator", vacant);

            Do("back");
            // This tab lists team 1's polling-day teams.
            Do($"tap {Element("پولنگ ڈے ٹیمیں")}");
            var pdTeam = Do($"tap {Row("Polling Day Team PD-101")}");
            Assert.Contains("(PdTeam", pdTeam);
            // Each post's label is followed on the next numbered line by its holder or "Vacant";
            // the fixed numbers [2] to [8] pin the order of the four posts.
            Assert.Contains("Camp Incharge\n[2] label: Bilal Ahmed", pdTeam);
            Assert.Contains("Food Incharge\n[4] label: Vacant", pdTeam);
            Assert.Contains("Transport Incharge\n[6] label: Vacant", pdTeam);
            Assert.Contains("Political Incharge\n[8] label: Vacant", pdTeam);
        }

        [Fact]
        public void A_station_whose_first_position_is_its_coordinator_is_listed()
        {
            Store.Positions.Single(p => p.Id == 7).TemplateId = 1050;   // Sanda: PS Coordinator first,
            Store.Positions.Single(p => p.Id == 8).TemplateId = 1060;   // then a PS Team Member
            OpenSummary();
            Assert.Contains("Govt. Girls High School Sanda", Screen);
        }

        [Fact]
        public void A_cleared_selection_on_the_summary_and_positions_opens_nothing()
        {
            int crashes = Phone.Crashes.Count;
            OpenSummary();
            // Each tap selects a row and opens a page. Back returns to a list that still holds
            // that selection, and clearing it must open nothing.
            Do($"tap {Row("Govt. Boys High School Mozang")}");
            Do($"tap {Row("Bilal Ahmed")}");
            Do("back");
            Do($"tap {Element("خالی اسامیاں")}");
            Do($"tap {Row("PS Team Member")}");
            Do("back");
            Assert.Contains("(TeamPositions", ClearSelection());

            Do("back");
            Assert.Contains("(TeamsSummary", ClearSelection());
            Do($"tap {Element("پولنگ ڈے ٹیمیں")}");
            Do($"tap {Row("Polling Day Team PD-101")}");
            Do("back");
            Assert.Contains("(TeamsSummary", ClearSelection());
            Assert.Equal(crashes, Phone.Crashes.Count);
        }

        [Fact]
        public void Lists_reloaded_with_nothing_in_them_show_nothing()
        {
            OpenSummary();
            Do($"tap {Row("Govt. Boys High School Mozang")}");
            Store.Positions.RemoveAll(p => p.BlockId != null);   // the stations' posts and polling-day teams went
            // Removing team 1's child teams empties the polling-day list.
            Store.Teams.RemoveAll(t => t.ParentTeamId == 1);

            var members = AwayAndBack();   // the positions reload
            Assert.Contains("(TeamPositions", members);
            Assert.DoesNotContain("Bilal Ahmed", members);
            // The station's vacancies went with its posts.
            Assert.DoesNotContain("PS Team Member", Do($"tap {Element("خالی اسامیاں")}"));
            Do("back");
            Assert.DoesNotContain("PD-101", Do($"tap {Element("پولنگ ڈے ٹیمیں")}"));
        }

        [Fact]
        public void My_teams_reloaded_with_no_teams_shows_none()
        {
            SignIn(Member);
            Launch();
            Assert.Contains("Polling Day Team PD-101", Do("go //Teams"));
            foreach (var post in Store.Positions.Where(p => p.MemberId == 2))
                post.MemberId = null;   // he left both teams

            AwayAndBack();
            // Read on the page: in no team, the app's team check may have moved on to ActiveEvents.
            var myTeams = Phone.Run(() => Shell.Current.Items.SelectMany(i => i.Items).SelectMany(s => s.Items)
                .Select(c => ((IShellContentController)c).Page).OfType<MyTeams>().Single().M.MyTeams.Count);
            // The page's own list is empty after the reload.
            Assert.Equal(0, myTeams);
        }

        [Fact]
        public void A_polling_day_post_appointed_meanwhile_shows_only_its_appointee()
        {
            OpenSummary();
            Do($"tap {Element("پولنگ ڈے ٹیمیں")}");
            Do($"tap {Row("Polling Day Team PD-101")}");
            // Position 12 is the food post of PD-101; member 3 is appointed to it in the store
            // while the page is open.
            var food = Store.Positions.Single(p => p.Id == 12);
            (food.MemberId, food.AppointedOn) = (3, System.DateTime.Now);

            var pdTeam = AwayAndBack();
            Assert.Contains("(PdTeam", pdTeam);
            // The new holder replaces "Vacant", and the next post follows directly.
            Assert.Contains("Food Incharge\n[4] label: Sana Khan\n[5] label: Transport Incharge", pdTeam);
        }

        [Fact]
        public void A_manager_appoints_an_applicant_to_a_vacancy_and_the_counts_change()
        {
            OpenSummary();
            Do($"tap {Row("Govt. Boys High School Mozang")}");
            Do($"tap {Element("خالی اسامیاں")}");
            // A vacant post opens the People page with its applicants.
            var people = Do($"tap {Row("PS Team Member")}");
            Assert.Contains("(People", people);
            Assert.Contains("Sana Khan", people);

            Phone.Answers.Enqueue("Ok");
            // Appointing shows a success dialog, answered by the queued "Ok", and returns to the
            // positions.
            var positions = Do($"tap {Row("Sana Khan")}");

            Assert.Contains("کامیابی کے ساتھ مقرر", LastDialog);
            Assert.Contains("(TeamPositions", positions);
            Assert.DoesNotContain("PS Team Member", positions);
            Assert.Contains("Sana Khan", Do($"tap {Element("ٹیم کے ارکان")}"));
            var summary = Do("back");
            Assert.Contains("label: 3\n", summary);   // members
            Assert.Contains("label: 5\n", summary);   // vacant
            Assert.Contains("label: 0\n", summary);   // applied
            // Position 3 is the post just filled, and member 3 is the applicant chosen.
            Assert.Equal(3, Store.Positions.Single(p => p.Id == 3).MemberId);
        }

        [Fact]
        public void A_manager_appoints_a_person_found_by_search()
        {
            OpenSummary();
            Do($"tap {Row("Govt. Girls High School Sanda")}");
            Do($"tap {Element("خالی اسامیاں")}");
            Do($"tap {Row("PS Team Member")}");
            // Searching by name finds a person who did not apply for the post.
            Do($"type {Element("[Search]")} Ali");
            Assert.Contains("Ali Raza", Do($"tap {Element("button: Search")}"));

            Phone.Answers.Enqueue("Ok");
            Do($"tap {Row("Ali Raza")}");

            Assert.Contains("کامیابی کے ساتھ مقرر", LastDialog);
            // Position 7 is a post of the second station; member 1 now holds it.
            Assert.Equal(1, Store.Positions.Single(p => p.Id == 7).MemberId);
        }

        [Fact]
        public void A_failed_appointment_says_so_and_keeps_the_page()
        {
            OpenSummary();
            Do($"tap {Row("Govt. Boys High School Mozang")}");
            Do($"tap {Element("خالی اسامیاں")}");
            Do($"tap {Row("PS Team Member")}");
            Store.Positions.RemoveAll(p => p.Id == 3);   // the position went meanwhile

            Phone.Answers.Enqueue("Ok");
            var after = Do($"tap {Row("Sana Khan")}");

            // The server's refusal text is shown as it is. The application stays stored, since
            // nothing was appointed.
            Assert.Contains("Position not found.", LastDialog);
            Assert.Contains("(People", after);
            Assert.Contains(Store.Applications, a => a.PersonId == 3 && a.TeamId == 1);
        }
    }
}
