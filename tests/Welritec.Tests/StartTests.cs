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
    }
}
