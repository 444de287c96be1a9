/*
 * Checks the list of voters the user marked. One voter is marked on the card through the page; a
 * second is marked by writing straight to the local database, and the list's refresh must show it.
 * The search and tap helpers come from VoterPageTest.
 */
using Welritec.Stubs.Phone;
using Welritec.WE.Apps.Common.EF;
using Welritec.WE.Common.Enums;
using Xunit;

namespace Welritec.Tests
{
    /// <summary>Job 20: the voters the user marked (PTI) on the voter card, refreshable.</summary>
    [Collection("app")]
    public class IdentifiedVotersTests : VoterPageTest
    {
        [Fact]
        public void The_voters_the_user_marked_are_listed_and_refresh_shows_a_new_one()
        {
            OpenVoteSearch();
            Assert.Contains("VoterCardView", Search("35202-1234568-2"));
            Tap("button: PTI");
            Phone.Command("back");

            var list = Phone.Command("go IdentifiedVoters");
            Assert.Contains("== Identified Voters ==", list);
            Assert.Contains("list: 1 items", list);
            Assert.Contains("label: Ayesha Ali", list);

            // Marked the way the card marks: PTI, by this user.
            using (var db = new AppDbContext())
            {
                // Find loads the voter into this context so that SaveChanges writes the party and
                // the marking user back.
                var voter = db.Voters.Find(LocalVoter(3520212345693).Id);
                voter.Party_Id = (int)PoliticalParty.PTI;
                voter.UpdatedBy = CompleteUser;
                db.SaveChanges();
            }
            // Refresh reads the database again, so the list grows from 1 to 2 items.
            var refreshed = Phone.Command($"tap {Element("toolbar: Refresh")}");
            Assert.Contains("list: 2 items", refreshed);
            Assert.Contains("label: Muhammad Raza", refreshed);
        }
    }
}
