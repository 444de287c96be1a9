/*
 * Drives the complaint flow on the phone against the in-process server. Each test signs in,
 * launches the app, moves by route or by tapping numbered elements, then checks three things: the
 * screen text, the dialogs the phone recorded and the complaints that reached the server's store.
 * Offline steps set PHONE_OFFLINE only around the calls expected to fail. A finally block resets
 * it, so the next test in the shared collection runs online even if a step throws.
 */
using System;
using System.Linq;
using Welritec.Stubs.Phone;
using Xunit;

namespace Welritec.Tests
{
    /// <summary>Job 19: a complaint filed through the organizations and their sub-organizations.</summary>
    [Collection("app")]
    public class ComplaintTests : AppTest
    {
        [Fact]
        public void A_complaint_is_filed_through_an_organization_and_opens_the_complainee_form()
        {
            SignIn(CompleteUser);
            Launch();
            Phone.Command("go Organizations");
            // An organization that has sub-organizations opens the SubOrganizations page first,
            // not the complaint form.
            Assert.Contains("(SubOrganizations", Phone.Command($"tap {Element("button: Police")}"));
            // Saving the dialog count lets the check after the next tap prove that opening the
            // form raised no dialog.
            var shown = Phone.DialogsShown.Count;

            var form = Phone.Command($"tap {Element("button: Traffic")}");
            Assert.Contains("label: Police/Traffic", form);
            // The picker lists its options as index=name, so "pick … 1" below selects the second
            // option.
            Assert.Contains("(0=Complaint Cell NA-120, 1=Legal Aid Team, 2=Media Cell)", form);
            Assert.Equal(shown, Phone.DialogsShown.Count);
            Phone.Command($"type {Element("label: Complaint Subject") + 1} Signal out of order");
            Phone.Command($"type {Element("label: Complaint Description") + 1} Dead for a week.");
            Phone.Command($"pick {Element("picker [--Select--]")} 1");

            Assert.Contains("(ComplaineeDetail", Phone.Command($"tap {Element("button: Submit")}"));
            var complaint = Store.Complaints.Single();
            // The grievance code equals the path shown on the form's label: organization, then
            // sub-organization, joined by a slash.
            Assert.Equal((2, "Police/Traffic", "Signal out of order", "Dead for a week."),
                (complaint.CategoryId, complaint.GreivanceCode, complaint.Subject, complaint.Description));
        }

        [Fact]
        public void A_tap_before_an_organization_is_there_neither_crashes_nor_opens_a_placeholder()
        {
            SignIn(CompleteUser);
            Launch();
            var crashes = Phone.Crashes.Count;
            Phone.Command("go Organizations");
            // The organization buttons load off the UI thread; Element uses First, which throws if
            // the button is not on screen yet.
            Assert.True(WaitFor(() => Screen.Contains("button: Police")));
            Phone.Command($"tap {Element("button: Police")}");
            Phone.Command($"tap {Element("button: Traffic")}");
            Assert.Contains("(ComplaineeDetail", Phone.Command($"tap {Element("button: Submit")}"));
            // Submitting without picking a category still posts the complaint, with CategoryId 0.
            Assert.Equal(0, Store.Complaints.Single().CategoryId);

            // With one organization gone from the store, the reloaded grid has fewer entries, so
            // the cell tapped next has nothing behind it and the page must stay put.
            Store.Organizations.RemoveAll(o => o.Name == "Municipal Services");
            // Leaving for VoteSearch and coming back makes the Organizations page load again from
            // the changed store.
            Phone.Command("go //VoteSearch");
            Phone.Command("go Organizations");
            Assert.Contains("(Organizations", Phone.Command($"tap {Element("button: Row3, Column 1")}"));
            Assert.Equal(crashes, Phone.Crashes.Count);
        }

        [Fact]
        public void Offline_each_failed_load_or_post_is_shown_and_what_was_loaded_or_typed_stays()
        {
            SignIn(CompleteUser);
            Launch();
            var (crashes, shown) = (Phone.Crashes.Count, Phone.DialogsShown.Count);
            Phone.Command("go Organizations");
            Assert.True(WaitFor(() => Screen.Contains("button: Police")));
            Phone.Command($"tap {Element("button: Police")}");
            // Each failing call shows one "No Internet" dialog, and each queued "Ok" answers one
            // of them; a missing answer would leave a dialog to swallow later input.
            Environment.SetEnvironmentVariable("PHONE_OFFLINE", "1");
            try
            {
                Phone.Answers.Enqueue("Ok");
                // Going back reloads the organizations offline and fails. The buttons loaded
                // earlier stay on screen, so Health can still be tapped.
                Phone.Command("back");
                Phone.Answers.Enqueue("Ok");
                Phone.Command($"tap {Element("button: Health")}");
            }
            finally { Environment.SetEnvironmentVariable("PHONE_OFFLINE", null); }
            // Skip(shown) counts only dialogs raised by this test: one for the failed reload and
            // one for Health's failed load.
            Assert.Equal(2, Phone.DialogsShown.Skip(shown).Count(d => d.Contains("No Internet")));

            // Once online again, the same tap loads Health's sub-organizations.
            Assert.Contains("button: Mayo Hospital", Phone.Command($"tap {Element("button: Health")}"));

            Environment.SetEnvironmentVariable("PHONE_OFFLINE", "1");
            try
            {
                Phone.Answers.Enqueue("Ok");
                Phone.Command($"tap {Element("button: Mayo Hospital")}");
                Phone.Command($"type {Element("label: Complaint Subject") + 1} No doctor at night");
                Phone.Answers.Enqueue("Ok");
                Phone.Command($"tap {Element("button: Submit")}");
            }
            finally { Environment.SetEnvironmentVariable("PHONE_OFFLINE", null); }
            // Two more dialogs: the form's failed load and the failed submit. The form still
            // opened, since typing into its subject field worked.
            Assert.Equal(4, Phone.DialogsShown.Skip(shown).Count(d => d.Contains("No Internet")));
            // Submitting again online posts the subject typed before the failure, so the field
            // kept it.
            Assert.Contains("(ComplaineeDetail", Phone.Command($"tap {Element("button: Submit")}"));
            Assert.Equal("No doctor at night", Store.Complaints.Single().Subject);
            Assert.Equal(crashes, Phone.Crashes.Count);
        }

        /// <summary>
        /// A signed-in complete user starts under VoteSearch, so each route opens beneath it; the
        /// screen header prints the page name followed by its full route.
        /// </summary>
        [Theory]
        [InlineData("ComplaintListing")]
        [InlineData("ComplaintDetail")]
        [InlineData("ComplaintRegistration")]
        [InlineData("Test")]
        public void A_static_complaint_page_opens_by_its_route(string route)
        {
            SignIn(CompleteUser);
            Launch();
            Assert.Contains($"({route}  //VoteSearch/{route})", Phone.Command("go " + route));
        }
    }
}
