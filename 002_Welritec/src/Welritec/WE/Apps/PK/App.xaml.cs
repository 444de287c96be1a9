/*
 * Bootstraps the app: it builds the shell, wires hub messages to navigation and profile sync, and
 * on start decides which screen a user lands on from stored settings. Sleep and resume stop and
 * restart the sync and flip the running flag, so they always come in pairs.
 */
using Welritec.WE.Apps.Common.Views.Account;
using Welritec.WE.Apps.Helpers;
using Welritec.WE.Apps.Helpers.REST;
using Welritec.WE.Common.Features.Account.DTOs;
using PubSub;
using Syncfusion.Licensing;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Hub = PubSub.Hub;

namespace Welritec.WE.Apps.PK
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        /// <summary>
        /// Re-read on every access; limited or local-only network access counts as unavailable.
        /// </summary>
        public static bool ConnectionAvailable => Connectivity.NetworkAccess == NetworkAccess.Internet;

        public App()
        {
            InitializeComponent();

            VersionTracking.Track();

            BindingContext = this;

            // The riding step publishes itself when it has posted: the user goes to the main route
            // (Vote Search) with the navigation stack cleared.
            Hub.Default.Subscribe<Constituency>(async p =>
            {
                await Shell.Current.GoToAsync("//VoteSearch");
                await MainPage.Navigation.PopToRootAsync();
            });

            // A sign-in hands on its response: the profile sync runs for the new user, as at start.
            Hub.Default.Subscribe<SigninResponseDto>(r => SyncManager.Default.Start());

            // Must be assigned before OnStart, whose navigation goes through Shell.Current.
            MainPage = new AppShell();
        }

        /// <summary>
        /// As async void, the platform does not wait for this method, so the routing below can
        /// finish after start-up returns.
        /// </summary>
        protected override async void OnStart()
        {
            // Handle when your app starts 
            SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");
            
            // A failed status request is only logged, so the cached profile flags from the last
            // run decide the routing below.
            try
            {
                if (!String.IsNullOrWhiteSpace(Settings.AuthenticationToken))
                {
                    var profileStatus = await Apps.Common.Helpers.REST.RestHelper.GetFromJsonAsync<ProfileStatusDto>($"{Constants.Account.GETPROFILESTATUS}", true);
                    Settings.IsProfileCreated = profileStatus.IsProfileCreated;
                    Settings.HasProfilePic = profileStatus.HasProfilePic;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            // Sync starts whether or not anyone is signed in.
            SyncManager.Default.Start();
            Common.Services.SyncService.Init();

            Constants.AppRunning = true;

            // Checked in order: no token leads to login, then a missing profile to basic info,
            // then a missing picture to the picture step; otherwise the shell's default route
            // stays.
            if (string.IsNullOrEmpty(Settings.AuthenticationToken))
            {
                await Shell.Current.GoToAsync("//LoginPage");
                await Application.Current.MainPage.Navigation.PopToRootAsync();
            }
            else if (!Settings.IsProfileCreated)
            {
                await Shell.Current.GoToAsync("//BasicInfoView");
            }
            else if (!Settings.HasProfilePic)
            {
                await Shell.Current.GoToAsync("//ProfilePicView");
            }
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps 
            SyncManager.Default.Stop();

            // Cleared while backgrounded; OnResume sets it again after restarting sync.
            Constants.AppRunning = false;
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
            SyncManager.Default.Start();

            Constants.AppRunning = true;
        }
    }
}
