/*
 * Registers new members on the team tab page and checks what reaches the server's store. The first
 * member gets a 1200×900 PNG chosen from the gallery and a team. The second has no picture, and
 * its submit is refused until a team is chosen again, because the form clears after each save.
 */
using System.IO;
using System.Linq;
using SkiaSharp;
using Welritec.Stubs.Phone;
using Xunit;

namespace Welritec.Tests
{
    /// <summary>Job 21: a new member registered on the team tab page's new-member tab.</summary>
    [Collection("app")]
    public class TeamTabTests : AppTest
    {
        [Fact]
        public void Submit_stores_the_member_with_the_chosen_team_and_resized_picture_then_the_cleared_form_needs_a_team_again()
        {
            var photo = Path.Combine(Phone.DataDir, "member.png");
            using (var bitmap = new SKBitmap(1200, 900))
            using (var file = File.Create(photo))
                bitmap.Encode(file, SKEncodedImageFormat.Png, 100);
            SignIn(CompleteUser);
            Launch();
            Phone.Command("go TeamTabsPage");

            // Queued answers reply in order: first to the action sheet the tap area opens, then to
            // the file picker.
            Phone.Answers.Enqueue("Choose from Gallery");
            Phone.Answers.Enqueue(photo);
            Phone.Command("tap " + Element("tap area"));
            Assert.True(WaitFor(() => Screen.Contains("button: Clear")));
            // Opening the photo with FileShare.None throws if the app still holds the file open
            // after reading it.
            using (File.Open(photo, FileMode.Open, FileAccess.Read, FileShare.None)) { }
            FillIn("Kamran Iqbal", "3520245678901");
            // The same tap on the element after the "Choose Team" label gave PS-Team here and
            // PD-Team for the second member, as the store checks show.
            Phone.Command("tap " + (Element("Choose Team") + 1));
            Phone.Answers.Enqueue("OK");
            Phone.Command("tap " + Element("Submit"));

            var member = Store.NewMembers.Single();
            // Name and designation are stored upper-cased; CNIC and mobile number are kept as
            // typed.
            Assert.Equal(("KAMRAN IQBAL", "3520245678901", "03331234567", "POLLING AGENT", "PS-Team"),
                (member.PersonName, member.Cnic, member.MobileNumber, member.Designation, member.Team));
            // The 1200-pixel-wide picture arrives resized to 500 pixels wide.
            Assert.Equal(500, SKBitmap.Decode(member.Picture).Width);
            Assert.Contains(Phone.DialogsShown, d => d.Contains("Member saved"));
            Assert.DoesNotContain("Kamran", Screen);

            FillIn("Sadia Noor", "3520245678912");
            Phone.Answers.Enqueue("OK");
            Phone.Command("tap " + Element("Submit"));
            // The form cleared after the first save kept no team, so this submit only shows the
            // refusal dialog.
            Assert.Contains("Please select team", Phone.DialogsShown.Last());

            Phone.Command("tap " + (Element("Choose Team") + 1));
            Phone.Answers.Enqueue("OK");
            Phone.Command("tap " + Element("Submit"));
            Assert.Equal(("SADIA NOOR", "PD-Team", null), (Store.NewMembers[1].PersonName, Store.NewMembers[1].Team, Store.NewMembers[1].Picture));
        }

        static void FillIn(string name, string cnic)
        {
            Phone.Command($"type {Element("Enter Full Name")} {name}");
            Phone.Command($"type {Element("Enter CNIC")} {cnic}");
            Phone.Command($"type {Element("Enter Contact Number")} 03331234567");
            Phone.Command($"type {Element("Enter Designation")} Polling Agent");
        }
    }
}
