using System.IO;
using System.Linq;
using Welritec.WE.Apps;
using Welritec.WE.Apps.Common.EF;
using Welritec.WE.Apps.Common.Helpers;
using Xamarin.Forms;
using Xunit;

namespace Welritec.Tests
{
    public class LocalDatabaseTests
    {
        class TempFileHelper : IFileHelper
        {
            public readonly string Folder = Directory.CreateTempSubdirectory("welritec-db").FullName;

            public string GetLocalFilePath(string filename) => Path.Combine(Folder, filename);
        }

        [Fact]
        public void Init_creates_the_tables_that_hold_a_block_and_its_voter()
        {
            Device.PlatformServices = new TestPlatformServices();
            var files = new TempFileHelper();
            DependencyService.RegisterSingleton<IFileHelper>(files);

            using (var db = new AppDbContext())
            {
                db.Init();
                db.Locations.Add(new Location { Id = 7, Code = "B-7", DownStatus = JobStatus.Waiting });
                db.Voters.Add(new Voter { Id = 70, NationalId = 3520212345671, BCode_Id = 7, GNo = "1" });
                db.SaveChanges();
            }

            using (var db = new AppDbContext())
            {
                Assert.Equal(Path.Combine(files.Folder, "WinElection_pk_v10.db"), db.DbPath);
                Assert.Equal("B-7", db.Locations.Single().Code);
                Assert.Equal(3520212345671, db.Voters.Single(v => v.BCode_Id == 7).NationalId);
            }
        }
    }
}
