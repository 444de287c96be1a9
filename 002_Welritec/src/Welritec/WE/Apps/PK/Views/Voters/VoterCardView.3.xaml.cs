using Welritec.WE.Apps.Common.Services;
using Welritec.WE.Apps.Common.Services.PK;
using Welritec.WE.Apps.Common.ViewModels;
using Welritec.WE.Apps.Common.ViewModels.PK;
using Welritec.WE.Apps.Common.Views;
using Welritec.WE.Apps.Common.Views.PK;
using Welritec.WE.Apps.PK.Services;
using Welritec.WE.Common.Enums.PK;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Welritec.WE.Apps.PK.Views.Voters
{
    public partial class VoterCardView : BaseViewModel
    {
        //	Get current position
        Xamarin.Essentials.Location _location;
        /// <summary>
        /// Loops forever, so the returned task never completes; _location holds the most recent fix
        /// that was read.
        /// </summary>
        private async Task GetCurrentLocation()
        {
            while (true)
            {
                // Any failure, including a denied permission, leaves _location unchanged, and the
                // loop carries on.
                try
                {
                    // Medium accuracy, with each attempt given at most five seconds.
                    var request = new GeolocationRequest(GeolocationAccuracy.Medium, TimeSpan.FromSeconds(5));
                    _location = await Xamarin.Essentials.Geolocation.GetLocationAsync(request);
                }
                catch (PermissionException)
                {
                }
                catch (Exception)
                {
                }

                // Waits fifteen minutes between attempts, whether the last one succeeded or
                // failed.
                System.Threading.Thread.Sleep(TimeSpan.FromMinutes(15));
            }
        }
    }
}
