using Welritec.WE.Apps.Common.Helpers;

using Microsoft.EntityFrameworkCore;

using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Threading.Tasks;

using Xamarin.Forms;

namespace Welritec.WE.Apps.Common.EF
{
    /// <summary>
    /// Every instance of this context opens the same SQLite file in the app's local folder.
    /// </summary>
    public class AppDbContext : DbContext
    {
        public virtual DbSet<Voter> Voters { get; set; }
        public virtual DbSet<Location> Locations { get; set; }
        public virtual DbSet<VoterAccessLog> VoterAccessLogs { get; set; }
        public virtual DbSet<VoterContact> VoterContacts { get; set; }
        public virtual DbSet<AppUser> AppUsers { get; set; }

        public string DbPath { get; set; }
        public AppDbContext() : base()
        {
            // The path comes from the platform IFileHelper through DependencyService, so that
            // service must be registered before a context is constructed.
            DbPath = DependencyService.Get<IFileHelper>().GetLocalFilePath("WinElection_pk_v10.db");
        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseSqlite($"Filename={DbPath}");
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {

            // Composite keys allow one access log per voter per timestamp, and one contact per
            // voter per value.
            modelBuilder.Entity<VoterAccessLog>().HasKey(x => new { x.VoterId, x.TimeStamp });

            // Deleting a voter also deletes its contacts.
            modelBuilder.Entity<Voter>()
                .HasMany(x => x.VoterContacts)
                .WithOne(x => x.Voter)
                .HasForeignKey(x => x.VoterId)
                .HasPrincipalKey(x => x.Id)
                .OnDelete(DeleteBehavior.Cascade);
            modelBuilder.Entity<VoterContact>().HasKey(x => new { x.VoterId, x.Value });
            modelBuilder.Entity<AppUser>().HasKey(x => x.UserName);
            base.OnModelCreating(modelBuilder);
        }
        /// <summary>
        /// This private overload returns -1 on failure. The extension methods call DbContext's
        /// public SaveChangesAsync instead, so they see exceptions rather than -1.
        /// </summary>
        private async Task<int> SaveChangesAsync()
        {
            try
            {
                return await this.SaveChangesAsync(true);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return -1;
            }

        }

        /// <summary>
        /// Creates the database file if it is missing, then applies migrations and turns on WAL.
        /// Failures are written to the console only.
        /// </summary>
        public void Init()
        {
            try
            {
                if (!System.IO.File.Exists(DbPath))
                {
                    System.IO.File.Create(DbPath).Dispose();
                }
               
                this.Database.Migrate();
                // The sync loops and pages write side by side. EF Core's SaveChanges can't wait out
                // a busy database in the default rollback journal; in WAL it can.
                this.Database.ExecuteSqlRaw("PRAGMA journal_mode=WAL;");
            }

            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }
    }
}
