using Welritec.Stubs.Phone;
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
        public void A_signed_in_complete_user_lands_on_vote_search()
        {
            SignIn(CompleteUser);
            Assert.Contains("//VoteSearch", Launch());
        }
    }
}
