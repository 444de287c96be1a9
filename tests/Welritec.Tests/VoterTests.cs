/*
 * Drives Vote Search and the voter card through the phone stub. The tests check screens, local
 * SQLite rows, the access log (local or already uploaded) and what the app prints. VoterPageTest
 * sends console output into Printed for the life of each test and restores the previous writer in
 * Dispose, so toasts and share messages can be asserted. OpenVoteSearch runs first in every test
 * and returns only once the start has fetched the profile. Server data in Store that a test
 * depends on is changed before that call, so the start loads it.
 */
using System;
using System.IO;
using System.Linq;
using Welritec.Stubs.Phone;
using Welritec.WE.Apps.Common.EF;
using Welritec.WE.Apps.Helpers;
using Welritec.WE.Apps.PK.Views.Voters;
using Welritec.WE.Common.Enums;
using Xamarin.Forms;
using Xunit;

namespace Welritec.Tests
{
    /// <summary>Vote Search and the voter card, as the phone drives them.</summary>
    public abstract class VoterPageTest : AppTest
    {
        /// <summary>
        /// This is the search button's label as the screen shows it.
        /// </summary>
        const string SearchButton = "button: سرچ کریں";

        /// <summary>
        /// The previous writer is kept so Dispose can restore it; otherwise later tests would keep
        /// writing into this test's buffer.
        /// </summary>
        readonly TextWriter _console = Console.Out;
        /// <summary>What the app printed (toasts, shares) since the test began.</summary>
        protected readonly StringWriter Printed = new StringWriter();

        protected VoterPageTest()
        {
            // The writer is synchronized because the app may print from threads other than the
            // test's.
            Console.SetOut(TextWriter.Synchronized(Printed));
        }

        /// <summary>
        /// Signs in as the complete user and starts the app, which lands on Vote Search; waits for
        /// the profile the start fetches (it clears the local voters, then grants the search).
        /// </summary>
        protected void OpenVoteSearch()
        {
            SignIn(CompleteUser);
            // ElectionId is zeroed first, so the wait below ends only when this start's profile
            // fetch sets it, not on a value left from an earlier test.
            Phone.Run(() => { Settings.ElectionId = 0; });
            Assert.Contains("//VoteSearch", Launch());
            Assert.True(WaitFor(() => Settings.ElectionId != 0));
        }

        protected static string Search(string cnic)
        {
            Phone.Command($"type {Element("entry")} {cnic}");
            return Tap(SearchButton);
        }

        /// <summary>Taps the first element whose line holds the text, a list item's elements included.</summary>
        protected static string Tap(string text)
        {
            // Each element line begins with its number in brackets, which is what tap takes; for
            // example, "[12] button: Save" taps 12.
            var line = Phone.Show().Split('\n').Select(l => l.TrimStart()).First(l => l.StartsWith("[") && l.Contains(text));
            return Phone.Command("tap " + line.Substring(1, line.IndexOf(']') - 1));
        }

        /// <summary>
        /// The current page is read on the app's thread, and the cast throws unless the card is the
        /// page shown.
        /// </summary>
        protected static VoterCardView Card => Phone.Run(() => (VoterCardView)Shell.Current.CurrentPage);

        protected static Voter LocalVoter(long cnic)
        {
            using (var db = new AppDbContext())
                return db.Voters.Single(v => v.NationalId == cnic);
        }

        /// <summary>The access is in the local log, or already uploaded from it to the server.</summary>
        protected bool Logged(int voterId, PartyAffiliation kind)
        {
            // The local log is checked first. The server store is the fallback, because an entry
            // may already have been uploaded from the local log.
            using (var db = new AppDbContext())
                if (db.VoterAccessLogs.Any(l => l.VoterId == voterId && l.RecordAccessType == kind))
                    return true;
            // ToArray snapshots the store before the scan, and the kind is compared as an int, as
            // the server holds it.
            return Store.AccessLogs.ToArray().Any(l => l.VoterId == voterId && l.RecordAccessType == (int)kind);
        }

        public override void Dispose()
        {
            // The original console writer is restored before the base disposal runs.
            Console.SetOut(_console);
            base.Dispose();
        }
    }

    /// <summary>Job 5: Vote Search finds a household by CNIC and opens its card.</summary>
    [Collection("app")]
    public class VoterSearchTests : VoterPageTest
    {
        [Fact]
        public void A_seeded_cnic_opens_its_household_from_the_server_then_from_the_local_db()
        {
            OpenVoteSearch();

            // The dashed CNIC finds the household, whose three members come back in this order.
            Assert.Contains("VoterCardView", Search("35202-1234567-1"));
            Assert.Equal(new[] { 3520212345671, 3520212345693, 3520212345682 }, Card.Voters.Select(v => v.NationalId));
            using (var db = new AppDbContext())
            {
                // The household's three rows are now stored locally under block 1, household "1".
                Assert.Equal(3, db.Voters.Count(v => v.BCode_Id == 1 && v.GNo == "1"));
                Assert.Equal("245010101", db.Locations.Single(l => l.Id == 1).Code);
            }

            Phone.Command("back");
            // The undashed search is answered from the local rows, and opening the card logs a
            // NoOne access.
            Assert.Contains("VoterCardView", Search("3520212345671"));
            Assert.Equal(3, Card.Voters.Count);
            Assert.True(WaitFor(() => Logged(LocalVoter(3520212345671).Id, PartyAffiliation.NoOne)));
        }

        [Theory]
        [InlineData("", " 13 ہندسوں پہ مشتمل شناختی کارڈ نمبر درج کریں")]
        [InlineData("35202-123456-1", "شناختی کارڈ نمبردرست نہیں 13 ہندسوں پہ مشتمل نمبر دوبارہ درج کریں")]
        [InlineData("35202-12345AB-1", "شناختی کارڈ نمبردرست نہیں 13 ہندسوں پہ مشتمل نمبر دوبارہ درج کریں")]
        [InlineData("352021234567123", "شناختی کارڈ نمبردرست نہیں 13 ہندسوں پہ مشتمل نمبر دوبارہ درج کریں")]
        [InlineData("35202-9999999-9", "Voter not found.")]
        public void A_cnic_that_is_empty_malformed_or_unknown_is_refused_with_its_message(string cnic, string message)
        {
            OpenVoteSearch();

            // An empty answer dismisses the alert that the refusal shows.
            Phone.Answers.Enqueue("");
            Assert.Contains("SearchVoterView", Search(cnic));
            Assert.Contains(message, Phone.DialogsShown.Last());
        }

        [Fact]
        public void A_user_who_may_not_search_is_refused_with_its_message()
        {
            // The flag is changed before start, so the profile fetched at launch withholds the
            // search right.
            Store.Users.Single(u => u.UserName == CompleteUser).CanSearchVote = false;
            OpenVoteSearch();

            Phone.Answers.Enqueue("");
            Assert.Contains("SearchVoterView", Search("35202-1234567-1"));
            Assert.Contains("آپ کو ووٹر تلاش کرنے کی اجازت نہیں ہے", Phone.DialogsShown.Last());
        }
    }

    /// <summary>Job 6: the voter card marks a party, updates a phone and shares the voter slip.</summary>
    [Collection("app")]
    public class VoterCardTests : VoterPageTest
    {
        [Fact]
        public void A_party_and_a_phone_are_stored_as_dirty_and_kept_on_the_next_search()
        {
            OpenVoteSearch();
            Assert.Contains("VoterCardView", Search("35202-1234567-1"));

            Assert.Contains("label: By " + CompleteUser, Tap("button: PMLN"));
            var voter = LocalVoter(3520212345671);
            Assert.Equal((int)PoliticalParty.PMLN, voter.Party_Id);
            Assert.Equal(CompleteUser, voter.UpdatedBy);
            // The mark is left dirty with a timestamp, so a later sync can send it.
            Assert.True(voter.IsDirty && voter.TS > 0);
            Assert.True(WaitFor(() => Logged(voter.Id, PartyAffiliation.Marking)));

            // The queued answer becomes the number typed into the phone prompt that the tap opens.
            Phone.Answers.Enqueue("03331234567");
            Assert.Contains("button: 03331234567", Tap("button: 03001234567"));
            Assert.Equal("03331234567", LocalVoter(3520212345671).Phone);

            // The share element is found by its icon character.
            Tap("\uf1c1");
            Assert.Contains("WE_VoterParchi.pdf", Printed.ToString());
            // The cached file must begin with the PDF header.
            Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(Phone.DataDir, "cache", "WE_VoterParchi.pdf")));

            Phone.Command("back");
            var card = Search("35202-1234567-1");
            Assert.Contains("button: 03331234567", card);
            Assert.Contains("label: By " + CompleteUser, card);
            Assert.Equal((int)PoliticalParty.PMLN, Card.Voters.First().PartyId);
        }

        [Fact]
        public void A_voter_another_user_marked_is_refused_and_keeps_its_party()
        {
            // The voter is marked by another user on the server before start, so the card loads
            // that mark.
            var other = Store.Voters.Single(v => v.NationalId == 3520212345671);
            other.PartyId = (int)PoliticalParty.PPP;
            other.UpdatedBy = "03111234567";
            OpenVoteSearch();
            Assert.Contains("VoterCardView", Search("35202-1234567-1"));

            var screen = Tap("button: PTI");
            // The refusal is shown as a printed toast.
            Assert.Contains("اس ووٹر کو دوسرے صارف نے نشان زد کیا ہے", Printed.ToString());
            Assert.Contains("label: By 03111234567", screen);
            Assert.Equal((int)PoliticalParty.PPP, Card.Voters.First().PartyId);
            var voter = LocalVoter(3520212345671);
            Assert.Equal((int)PoliticalParty.PPP, voter.Party_Id);
            // Nothing changed locally, so the voter is not dirty.
            Assert.False(voter.IsDirty);
        }
    }
}
