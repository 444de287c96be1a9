using System.IO;
using Welritec.Stubs.Phone;
using Welritec.WE.Apps.Common.EF;
using Welritec.WE.Apps.Helpers;
using Xunit;

namespace Welritec.Tests
{
    /// <summary>Job 1: the app starts on the phone and routes by the sign-in state.</summary>
    [Collection("app")]
    public class StartTests : AppTest
    {
        [Fact]
        public void A_phone_with_no_token_opens_the_login_page()
        {
            SignOut();
            Assert.Contains("//LoginPage", Launch());
        }

        [Fact]
        public void A_token_the_server_rejects_is_cleared_and_the_login_page_opens()
        {
            Phone.Run(() => { Settings.AuthenticationToken = "no-longer-valid"; });
            Assert.Contains("//LoginPage", Launch());
            Assert.Equal("", Settings.AuthenticationToken);
        }

        [Fact]
        public void A_signed_in_complete_user_lands_on_vote_search_with_sync_started_and_the_profile_in_the_flyout()
        {
            SignIn(CompleteUser);
            Assert.Contains("//VoteSearch", Launch());

            Assert.True(WaitFor(() => Phone.Command("flyout").Contains("Ali Raza")));
            using (var db = new AppDbContext())
            {
                Assert.Single(db.AppUsers, u => u.UserName == CompleteUser && u.IsActive);
            }
        }

        /// <summary>
        /// Secure storage that fails (its file unreadable here) leaves every setting to the plain
        /// store: the start routes and the profile it loads (the election's id) reads back.
        /// </summary>
        [Fact]
        public void A_phone_whose_secure_storage_fails_starts_signed_in_and_keeps_the_loaded_profile()
        {
            var secure = Path.Combine(Phone.DataDir, "securestorage.json");
            File.WriteAllText(secure, "unreadable");
            try
            {
                SignIn(CompleteUser);
                Phone.Run(() => { Settings.ElectionId = 0; });
                Assert.Contains("//VoteSearch", Launch());
                Assert.True(WaitFor(() => Settings.ElectionId == 1));
            }
            finally
            {
                File.Delete(secure);
            }
        }
    }
}
