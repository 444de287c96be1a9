/*
 * Holds a user profile DTO on top of the generic admin view model base, and gives that base an
 * empty ProfileModel whenever it asks for one.
 */
using Welritec.WE.Apps.Common.Models.User;
using Welritec.WE.Apps.Common.Services;
using Welritec.WE.Apps.Common.Views;
using Welritec.WE.Common.Features.Account.DTOs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Xamarin.CommunityToolkit.Extensions;
using Welritec.WE.Apps.Common.ViewModels;

namespace Welritec.WE.Apps.PK.Views.User
{
    public class ProfileViewModel : AdminViewModel<ProfileModel>
    {
        private UserProfileDto userProfileDTO;
        /// <summary>
        /// Writes go through the base class's SetProperty helper rather than assigning the field
        /// directly.
        /// </summary>
        public UserProfileDto UserProfileDTO { get => userProfileDTO; set => SetProperty(ref userProfileDTO, value); }
        protected override ProfileModel CreateModel()
        {
            // Each call returns a new model with every property at its default.
            return new ProfileModel { };
        }
    }
}
