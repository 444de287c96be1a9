/*
 * Checks that Init on the local database context creates the tables for locations and voters. Rows
 * written through one context are read back through a fresh one from the .db file in the phone's
 * data folder.
 */
using System.IO;
using System.Linq;
using Welritec.Stubs.Phone;
using Welritec.WE.Apps;
using Welritec.WE.Apps.Common.EF;
using Xunit;

namespace Welritec.Tests
{
    [Collection("app")]
    public class LocalDatabaseTests : AppTest
    {
        [Fact]
        public void Init_creates_the_tables_that_hold_a_block_and_its_voter()
        {
            using (var db = new AppDbContext())
            {
                db.Init();
                // Emptying both tables first lets Single below hold, whatever earlier tests in the
                // shared database left there.
                db.Voters.RemoveRange(db.Voters);
                db.Locations.RemoveRange(db.Locations);
                db.Locations.Add(new Location { Id = 7, Code = "B-7", DownStatus = JobStatus.Waiting });
                db.Voters.Add(new Voter { Id = 70, NationalId = 3520212345671, BCode_Id = 7, GNo = "1" });
                db.SaveChanges();
            }

            using (var db = new AppDbContext())
            {
                Assert.Equal(Path.Combine(Phone.DataDir, "WinElection_pk_v10.db"), db.DbPath);
                Assert.Equal("B-7", db.Locations.Single().Code);
                Assert.Equal(3520212345671, db.Voters.Single(v => v.BCode_Id == 7).NationalId);
            }
        }
    }
}
