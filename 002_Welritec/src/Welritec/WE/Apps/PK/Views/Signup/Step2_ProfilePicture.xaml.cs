/*
 * Lets a signup user choose a profile picture from the gallery or the camera, preview it, and
 * upload it. The picture is resized to a byte array that is stored on the model `M` and sent by
 * `PostData`. `PostData` throws if no picture is set. The handler attached to `OnDataPosted` then
 * refreshes the stored profile flags and routes the user by team membership.
 */
using Welritec.WE.Apps.Common.Helpers;
using Welritec.WE.Apps.Common.Models.Login;
using Welritec.WE.Apps.Common.Services.Features.Account;
using Welritec.WE.Apps.Common.ViewModels;
using Welritec.WE.Apps.Helpers;
using Welritec.WE.Apps.PK.Views.Teams;
using Welritec.WE.Common.DTOs;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Welritec.WE.Apps.PK.Views.Signup
{
	public abstract class ProfilePictureViewModel : AdminViewModelV2<ProfilePictureModel, AccountService>
	{
	}
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ProfilePictureView : ProfilePictureViewModel
	{

		public ProfilePictureView()
		{
			// The page is its own binding context, so XAML bindings resolve against this view's
			// members.
			BindingContext = this;
			OnDataPosted += async () =>
			{
				try
				{
					// Settings are refreshed from the server first, so later screens see the
					// updated profile and picture flags.
					var profileStatus = await ApiService.GetProfileStatus();
					Settings.IsProfileCreated = profileStatus.IsProfileCreated;
					Settings.HasProfilePic = profileStatus.HasProfilePic;
					var isTeamMember = await ApiService.IsUserMemberOfTeam();
					// Team members go to the `VoteSearch` route and the page stack is cleared;
					// everyone else is sent to `ActiveEvents`.
					if (isTeamMember)
					{
						await Shell.Current.GoToAsync("//VoteSearch");
						await Navigation.PopToRootAsync();
					}
					else
					{
						await Navigate(new ActiveEvents());
					}
				}
				catch (Exception ex)
				{
                    await DisplayAlert("Error", ex.Message, "Ok");
				}
            };
            InitializeComponent();
		}
		private async void AddPicture_Clicked(object sender, EventArgs e)
		{
			try
			{
				FileResult pickResult;
				// The `AddPicture` button picks from the gallery; any other sender captures with
				// the camera.
				if (sender == AddPicture)
					pickResult = (await MediaPicker.PickPhotoAsync());
				else
					pickResult = (await MediaPicker.CapturePhotoAsync());
				// A cancelled pick returns no file and leaves the picture as it was.
				if (pickResult == null)
					return;
				using (var stream = await pickResult.OpenReadAsync())
				{

					// The image is resized with its aspect ratio kept, using 500 and 1000 as the
					// size limits.
					var image = await Plugin.ImageResizer.CrossImageResizer.Current
						.ResizeImageWithAspectRatioAsync(stream,500,1000);
					// The factory builds a new stream on each call, so the preview can reload from
					// the same bytes.
					profilePic.Source =
						ImageSource.FromStream(() => new System.IO.MemoryStream(image));

					M.ProfilePicByteArray = image;
				}
			}
			catch (Exception ex)
			{
				// Picker and resize errors are logged and shown to the user.
				Console.WriteLine(((Button)sender).Text + " THREW: " + ex.Message);
				await DisplayAlert("Error", ex.Message, "Ok");
			}
		}

        protected override ProfilePictureModel CreateModel()
		{
			return new ProfilePictureModel();
		}

		public override async System.Threading.Tasks.Task PostData(ProfilePictureModel dataModel)
		{
			// The check and the upload use `M`, not the `dataModel` argument.
			if (M.ProfilePicByteArray == null || M.ProfilePicByteArray.Length == 0)
			{
				throw new Exception("Please select display picture");
			}
			var data = new FileModelDTO { ProfilePicByteArray = M.ProfilePicByteArray };
			await ApiService.UpdateProfilePicture(data);
		}
	}

}
