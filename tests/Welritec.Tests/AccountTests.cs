using System.IO;
using System.Linq;
using SkiaSharp;
using Welritec.Stubs.Phone;
using Welritec.WE.Apps.Common.Models.Login;
using Welritec.WE.Apps.Helpers;
using Xunit;

namespace Welritec.Tests
{
    /// <summary>
    /// Jobs 2-4: sign in with phone and PIN, complete the profile, choose user type and
    /// constituency; and the rules those pages validate with.
    /// </summary>
    [Collection("app")]
    public class AccountTests : AppTest
    {
        /// <summary>
        /// Types the number as given, so the app's own rule normalises it; callers then read the
        /// issued PIN from Store.Pins under the user's key.
        /// </summary>
        void AskForPin(string typedPhone)
        {
            Phone.Command($"type {Element("entry [Mobile Number]")} {typedPhone}");
            Phone.Command($"tap {Element("button: Next")}");
        }

        [Fact]
        public void A_complete_user_signs_in_with_phone_and_pin_and_lands_on_vote_search()
        {
            SignOut();
            // CanSearchVoter is cleared before launch so that the wait at the end proves the
            // sign-in sets it again.
            Phone.Run(() => { Settings.CanSearchVoter = false; });
            Launch();
            AskForPin("0300-123 4567");
            Phone.Command($"type {Element("entry [PIN Code]")} {Store.Pins[CompleteUser]}");

            Assert.Contains("//VoteSearch", Phone.Command($"tap {Element("button: Verify PIN")}"));
            Phone.Run(() =>
            {
                Assert.Equal(1, Store.Tokens[Settings.AuthenticationToken]);
                Assert.Equal(CompleteUser, Settings.UserName);
                Assert.True(Settings.IsProfileCreated && Settings.HasProfilePic);
            });
            // Waited for rather than asserted at once, since the flag may be set after the tap has
            // returned.
            Assert.True(WaitFor(() => Settings.CanSearchVoter));
        }

        [Fact]
        public void A_malformed_phone_number_and_a_wrong_pin_are_refused_with_their_messages()
        {
            SignOut();
            Launch();
            // Queued before the step so the validation alert has its answer. The alert's message
            // is the second line of the recorded dialog text.
            Phone.Answers.Enqueue("OK");
            AskForPin("0345-12345");
            Assert.Equal("Please provide valid mobile number before proceeding further.", Phone.DialogsShown.Last().Split('\n')[1].Trim());
            // No PIN was issued for the malformed number, so the store has no entry for the user.
            Assert.False(Store.Pins.ContainsKey(NewUser));

            AskForPin("03451234567");
            // Picks a PIN that differs from the issued one either way: an issued 111111 gives
            // 222222, anything else gives 111111.
            var wrong = Store.Pins[NewUser] == "111111" ? "222222" : "111111";
            Phone.Command($"type {Element("entry [PIN Code]")} {wrong}");
            Phone.Answers.Enqueue("OK");

            Assert.Contains("(Signin", Phone.Command($"tap {Element("button: Verify PIN")}"));
            Assert.Equal("Invalid phone number or PIN code.", Phone.DialogsShown.Last().Split('\n')[1].Trim());
            Phone.Run(() => Assert.True(string.IsNullOrEmpty(Settings.AuthenticationToken)));
        }

        [Fact]
        public void A_new_user_completes_the_profile_and_a_second_start_goes_past_login()
        {
            SignIn(NewUser);
            // The user has signed in but has no profile yet, so the start opens the basic-info
            // page.
            Assert.Contains("//BasicInfoView", Launch());
            Phone.Command($"type {Element("[Name]")} Hina Qureshi");
            Phone.Command($"type {Element("[CNIC]")} 35202-7654321-8");
            // NEXT stores the name and CNIC on the server before moving to the picture step, as
            // the next two lines check.
            Assert.Contains("(ProfilePictureView", Phone.Command($"tap {Element("NEXT")}"));
            var user = Store.Users.Single(u => u.Phone == NewUser);
            Assert.Equal(("Hina Qureshi", "35202-7654321-8"), (user.Name, user.CNIC));

            // Closed before the picture: the next start opens the picture step.
            Phone.Sleep();
            Assert.Contains("//ProfilePicView", Launch());
            // A 640 by 480 PNG in the phone's data folder serves as the photo.
            var photo = Path.Combine(Phone.DataDir, "photo.png");
            using (var bitmap = new SKBitmap(640, 480))
            using (var file = File.Create(photo))
                bitmap.Encode(file, SKEncodedImageFormat.Png, 100);
            Phone.Answers.Enqueue(photo);
            Phone.Command($"tap {Element("Add Picture")}");
            Assert.Contains("(ActiveEvents", Phone.Command($"tap {Element("Submit")}"));
            // The upload comes back as 500 by 375, which keeps the 4:3 shape: 640 × 0.78125 = 500
            // and 480 × 0.78125 = 375.
            using (var uploaded = SKBitmap.Decode(user.Picture))
                Assert.Equal((500, 375), (uploaded.Width, uploaded.Height));

            Phone.Sleep();
            Assert.Contains("//VoteSearch", Launch());
        }

        [Fact]
        public void User_type_then_constituency_lists_ridings_and_stations_and_saves_the_choice()
        {
            SignIn(CompleteUser);
            Launch();
            // Opens the user-type page directly instead of reaching it through the flow.
            Phone.Command("go UserTypeSelection");
            // The ridings load off the UI thread; a cold server may answer after the phone goes idle.
            Phone.Command($"tap {Element("NEXT")}");
            // The picker's items show on screen as index=text pairs, so this waits for both
            // ridings to arrive.
            Assert.True(WaitFor(() => Screen.Contains("(0=NA-120, 1=NA-121)")));

            // Choosing index 1 (NA-121) loads that riding's polling stations, which the returned
            // screen text lists.
            var stations = Phone.Command($"pick {Element("picker [Select Riding]")} 1");
            Assert.Contains("(0=PD-201 Islamia College Civil Lines)", stations);
            Phone.Command($"pick {Element("picker [Select Polling Station]")} 0");
            Assert.Contains("(SearchVoterView  //VoteSearch)", Phone.Command($"tap {Element("NEXT")}"));

            // Riding index 1 is saved as constituency 2, and station index 0 (PD-201) as station
            // 21.
            Phone.Run(() => Assert.Equal((2, 21), (Settings.ConstituencyId, Settings.PollingStationId)));
        }

        [Theory]
        [InlineData("0300-123 4567", "03001234567", null)]
        [InlineData(" 0300 1234567 ", "03001234567", null)]
        [InlineData("+92 300-123-4567", "+923001234567", null)]
        [InlineData("0092 300 1234567", "00923001234567", null)]
        [InlineData("", "", "Please provide Mobile number before proceeding further.")]
        [InlineData("0300--1234567", "0300--1234567", "Please provide valid mobile number before proceeding further.")]
        [InlineData("0400-1234567", "0400-1234567", "Please provide valid mobile number before proceeding further.")]
        [InlineData("92 300 1234567", "92 300 1234567", "Please provide valid mobile number before proceeding further.")]
        public void Phone_number_rule_normalises_what_it_accepts(string typed, string stored, string error)
        {
            // Validation also rewrites the number: an accepted one loses its spaces and dashes
            // ("+92 300-123-4567" becomes "+923001234567"), while a rejected one stays as typed. A
            // valid number gives null here, whereas the PIN and CNIC rules give an empty string.
            var m = new PhoneNumberModel { PhoneNumber = typed };
            Assert.Equal(error, m.GetValidationErrors());
            Assert.Equal(stored, m.PhoneNumber);
        }

        [Theory]
        [InlineData("100000", true)]
        [InlineData("999999", true)]
        [InlineData("012345", false)]
        [InlineData("12345", false)]
        [InlineData("1234567", false)]
        [InlineData("12a456", false)]
        [InlineData(null, false)]
        public void Pin_rule_takes_six_digits(string pin, bool valid)
        {
            // Six digits with no leading zero pass: "012345" fails, as do five or seven digits, a
            // letter and null.
            var errors = new PinCodeModel { PinCode = pin }.GetValidationErrors();
            Assert.Equal(valid ? "" : "Provide six digit pin code.", errors);
        }

        [Theory]
        [InlineData("35202-1234567-1", true)]
        [InlineData("3520212345671", true)]
        [InlineData("35202-12345671", false)]
        [InlineData("35202 1234567 1", false)]
        [InlineData("352021234567", false)]
        [InlineData("", false)]
        public void Cnic_rule_takes_thirteen_digits_plain_or_grouped(string cnic, bool valid)
        {
            // The name is valid, so any error comes from the CNIC. It passes as 13 plain digits or
            // grouped 5-7-1 with dashes; other grouping, spaces or 12 digits fail.
            var errors = new UserInfoModel { Name = "Hina Qureshi", CNIC = cnic }.GetValidationErrors();
            Assert.Equal(valid ? "" : "13 digit CNIC is required with or without dashes", errors);
        }
    }
}
