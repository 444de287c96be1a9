/*
 * Signs a user in with a PIN and then chooses the next screen. PostData sends the stored phone
 * number, a fresh millisecond timestamp and the entered PIN, then saves the returned token and
 * profile flags in Settings and publishes the response. The OnDataPosted handler set in the
 * constructor reads those same Settings flags, so it relies on PostData having written them.
 */
using System;
using Acr.UserDialogs;
using Welritec.WE.Apps.Common.Models.Login;
using Welritec.WE.Apps.Common.Services.Features.Account;
using Welritec.WE.Apps.Helpers;
using Welritec.WE.Common.Features.Account.DTOs;
using PubSub;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Welritec.WE.Apps.PK.Views.Signup;
using Welritec.WE.Apps.PK.Views.Teams;

namespace Welritec.WE.Apps.Common.Views.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Signin : SigninBase
    {
        public Signin()
        {
            InitializeComponent();
            BindingContext = this;
            OnDataPosted = async () =>
            {
                try
                {
                    // The checks run in order: no profile first, then no picture, and only a
                    // complete profile reaches the team check.
                    if (!Settings.IsProfileCreated)
                        await Navigate(new BasicInfoView());
                    else if (!Settings.HasProfilePic)
                        await Navigate(new ProfilePictureView());
                    else
                    {
                        try
                        {
                            Settings.PotentialBlocksLoaded = false;
                            bool isMemberOfTeam = await ApiService.IsUserMemberOfTeam();
                            if (isMemberOfTeam)
                            {
                                // Team members go to the VoteSearch route and the stack is popped
                                // to its root; non-members are sent to the events page.
                                await Shell.Current.GoToAsync("//VoteSearch");
                                await Navigation.PopToRootAsync();
                            }                            
                            else
                                await Navigate(new ActiveEvents());
                        }
                        catch (Exception ex)
                        {
                            // Team-check errors show an alert here, while navigation errors from
                            // the outer branches reach the popup below.
                            await DisplayAlert("Error", ex.Message, "Ok");
                        }
                        
                    }
                }
                catch (Exception ex)
                {
                    Popup.Show(ex.Message, "WinElection");
                }


            };
        }

        protected override PinCodeModel CreateModel()
        {
            return new PinCodeModel();
        }

        public override async System.Threading.Tasks.Task PostData(PinCodeModel dataModel)
        {
            Dialogs.ShowLoading("Signing-in, please wait... ", MaskType.Black);

            // The token is the current Unix time in milliseconds, so 1.5 seconds after the epoch
            // gives 1500; it is stored first so Settings holds the same value sent as STS.
            Settings.DeviceToken = DateTimeOffset.Now.ToUnixTimeMilliseconds();
            var signin = new SigninDto
            {
                STS = Settings.DeviceToken,
                PhoneNo = Settings.UserName,
                PinCode = dataModel.PinCode
            };

            var signinResponse = await ApiService.Signin(signin);
            Settings.AuthenticationToken = signinResponse.Token;
            // The phone number read above is replaced by the user name the server returns.
            Settings.UserName = signinResponse.UserName;
            var profileStatus = await ApiService.GetProfileStatus();
            Settings.IsProfileCreated = profileStatus.IsProfileCreated;
            Settings.HasProfilePic = profileStatus.HasProfilePic;

            Hub.Default.Publish(signinResponse);
        }
    }
}
