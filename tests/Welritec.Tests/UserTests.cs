/*
 * Drives the app through the phone stub to check the profile page and its picture, logging out,
 * and adding a user. Each test asserts on the text the phone returns for a command, on the
 * server's user store and on local settings. Every test signs the complete user in and launches
 * first. FlyoutItem and Element turn visible text into the element numbers that the flyout and tap
 * commands take. Photo writes a PNG into the phone's data folder, and AddPicture queues its path
 * for the picture picker, so the file must exist before the tap.
 */
using System.IO;
using System.Linq;
using System.Threading;
using SkiaSharp;
using Welritec.Stubs.Phone;
using Welritec.WE.Apps.Helpers;
using Xamarin.Forms;
using Xunit;

namespace Welritec.Tests
{
    /// <summary>Jobs 16-18: my profile and its picture, log out, add a user.</summary>
    [Collection("app")]
    public class UserTests : AppTest
    {
        /// <summary>The number of the flyout entry whose line holds the text.</summary>
        static int FlyoutItem(string text)
        {
            // Flyout entries are listed one per line as number, dot and text. The first trimmed
            // line holding ". " plus the text wins, and First throws if none does.
            var line = Phone.Command("flyout").Split('\n').Select(l => l.Trim()).First(l => l.Contains(". " + text));
            // Everything before the first dot is the entry number; for example, "3. My Profile"
            // gives 3.
            return int.Parse(line.Substring(0, line.IndexOf('.')));
        }

        /// <summary>A 640x480 photo in the phone's data folder, as the gallery would hand it over.</summary>
        static string Photo()
        {
            var photo = Path.Combine(Phone.DataDir, "photo.png");
            // A blank bitmap is enough because the tests check only the dimensions the upload
            // arrives with, not its pixels.
            using (var bitmap = new SKBitmap(640, 480))
            using (var file = File.Create(photo))
                bitmap.Encode(file, SKEncodedImageFormat.Png, 100);
            return photo;
        }

        static void AddPicture(string photo)
        {
            // The answer is queued before the tap, because the tap opens the picker that takes the
            // next queued answer.
            Phone.Answers.Enqueue(photo);
            Phone.Command($"tap {Element("button: Add Picture")}");
        }

        [Fact]
        public void My_profile_shows_the_server_profile_changes_the_picture_and_opens_for_editing()
        {
            SignIn(CompleteUser);
            Launch();

            var profile = Phone.Command($"flyout {FlyoutItem("My Profile")}");
            foreach (var shown in new[] { "Ali Raza", "35202-1234567-1", "3001234567", "General Election 2024 NA-120 Lahore-III", "01 Nov 2023", "House 12, Street 4, Mozang, Lahore" })
                Assert.Contains("label: " + shown, profile);

            // The image button on the profile leads to the picture page.
            Assert.Contains("(UserProfilePic", Phone.Command($"tap {Element("image button")}"));
            AddPicture(Photo());
            Assert.Contains("(Profile", Phone.Command($"tap {Element("button: Submit")}"));
            // The 640x480 photo arrives as 500x375, which keeps the 4:3 ratio, so the app must
            // scale it before it is stored on the server.
            using (var uploaded = SKBitmap.Decode(Store.Users.Single(u => u.Phone == CompleteUser).Picture))
                Assert.Equal((500, 375), (uploaded.Width, uploaded.Height));

            var edit = Phone.Command($"tap {Element("button: Edit Profile")}");
            Assert.Contains("(UserProfile", edit);
            Assert.Contains("entry [Enter CNIC]: 35202-1234567-1", edit);
            Assert.Contains("entry [Enter Name]: Ali Raza", edit);

            Phone.Command($"type {Element("entry [Enter Name]")} Ali Raza Khan");
            Phone.Command($"type {Element("entry [Enter Address]")} House 7, Street 2, Sanda, Lahore");
            var saved = Phone.Command($"tap {Element("button: Save")}");
            Assert.Contains("(Profile", saved);
            Assert.Contains("label: Ali Raza Khan", saved);
            Assert.Contains("label: House 7, Street 2, Sanda, Lahore", saved);
            // Settings are read on the app's thread through Phone.Run; the saved name must also
            // reach the locally stored settings.
            Phone.Run(() => Assert.Equal("Ali Raza Khan", Settings.Name));
        }

        [Fact]
        public void A_user_with_no_picture_opens_my_profile_and_its_picture_page()
        {
            SignIn(CompleteUser);
            // The picture is cleared after sign-in but before launch, so the profile the start
            // loads has no picture.
            Store.Users.Single(u => u.Phone == CompleteUser).Picture = null;
            Launch();

            Phone.Command("go //ProfilePage");
            // Each page must still yield a readable picture stream with nothing uploaded; the two
            // pages name their image differently, only by case.
            Assert.NotNull(PictureShown("ProfilePic"));
            Assert.Contains("(UserProfilePic", Phone.Command($"tap {Element("image button")}"));
            Assert.NotNull(PictureShown("profilePic"));
            // Neither page load may have recorded a crash.
            Assert.Empty(Phone.Crashes);
        }

        /// <summary>Loads the named image of the current page as the renderer does.</summary>
        static Stream PictureShown(string name) => Phone.Run(async () =>
        {
            var image = Shell.Current.CurrentPage.FindByName<VisualElement>(name);
            // The element is either an Image or an ImageButton. The cast throws if its source is
            // not a stream source, which fails the test.
            var source = (StreamImageSource)(image is Image i ? i.Source : ((ImageButton)image).Source);
            // Opening the stream runs the source's loader the way the renderer would, so a loader
            // that fails surfaces here.
            return await source.Stream(CancellationToken.None);
        });

        [Fact]
        public void Logout_goes_to_the_login_page_and_the_next_start_stays_there()
        {
            SignIn(CompleteUser);
            Assert.Contains("//VoteSearch", Launch());

            Assert.Contains("//LoginPage", Phone.Command($"flyout {FlyoutItem("Logout")}"));
            Phone.Run(() => Assert.True(string.IsNullOrEmpty(Settings.AuthenticationToken)));

            // After sleep, the next launch reads the cleared token and must stay on the login
            // page.
            Phone.Sleep();
            Assert.Contains("//LoginPage", Launch());
        }

        [Fact]
        public void A_new_user_is_posted_with_cnic_name_phone_and_picture()
        {
            SignIn(CompleteUser);
            Launch();
            Phone.Command("go Users");
            Phone.Command($"type {Element("[Enter CNIC]")} 35202-9999999-1");
            Phone.Command($"type {Element("[Enter Name]")} Kamran Iqbal");
            Phone.Command($"type {Element("[Enter Phno]")} 03331234567");
            AddPicture(Photo());

            // A successful submit leaves the Users page for Vote Search.
            Assert.Contains("//VoteSearch", Phone.Command($"tap {Element("button: Submit")}"));
            var user = Store.Users.Single(u => u.CNIC == "35202-9999999-1");
            Assert.Equal(("Kamran Iqbal", "03331234567"), (user.Name, user.Phone));
            using (var uploaded = SKBitmap.Decode(user.Picture))
                Assert.Equal((500, 375), (uploaded.Width, uploaded.Height));
        }

        /// <summary>
        /// The second row's CNIC has only 12 digits, so only the CNIC rule fails there. The third
        /// row passes every field check but adds no picture.
        /// </summary>
        [Theory]
        [InlineData("", "", "", true, "Name is required Phno is required 13 digit CNIC is required with or without dashes")]
        [InlineData("352021234567", "Kamran Iqbal", "03331234567", true, "13 digit CNIC is required with or without dashes")]
        [InlineData("35202-9999999-1", "Kamran Iqbal", "03331234567", false, "Please select display picture")]
        public void A_new_user_without_its_details_or_picture_is_refused_with_its_message(string cnic, string name, string phone, bool withPicture, string message)
        {
            SignIn(CompleteUser);
            Launch();
            Phone.Command("go Users");
            Phone.Command($"type {Element("[Enter CNIC]")} {cnic}");
            Phone.Command($"type {Element("[Enter Name]")} {name}");
            Phone.Command($"type {Element("[Enter Phno]")} {phone}");
            if (withPicture)
                AddPicture(Photo());
            // The count is taken before submit, so an unchanged count proves nothing was posted.
            var users = Store.Users.Count;

            // "OK" dismisses the alert that the refusal shows.
            Phone.Answers.Enqueue("OK");
            Assert.Contains("(Users", Phone.Command($"tap {Element("button: Submit")}"));
            // The message is taken from the second line of the last dialog, with the first line
            // assumed to be its title.
            Assert.Equal(message, Phone.DialogsShown.Last().Split('\n')[1].Trim());
            Assert.Equal(users, Store.Users.Count);
        }
    }
}
