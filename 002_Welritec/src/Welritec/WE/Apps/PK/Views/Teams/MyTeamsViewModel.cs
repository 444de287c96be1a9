/*
 * Adapts the generic admin view model to the team list by fixing its model type to MyTeamsModel
 * and its service to TeamService.
 */
namespace Welritec.WE.Apps.PK.Views.Teams
{
    using Welritec.WE.Apps.Common.Models.Teams;
    using Welritec.WE.Apps.Common.Services.Features.Teams;
    using Welritec.WE.Apps.Common.ViewModels;
    using Xamarin.Forms;
    using Xamarin.Essentials;
    using Welritec.WE.Apps.Common.Services;


    /// <summary>
    /// Générique: correspond à son Model et son Service
    /// </summary>
    public class MyTeamsViewModel : AdminViewModelV2<MyTeamsModel, TeamService>
    {
        /// <summary>
        /// Returns a new MyTeamsModel built by its parameterless constructor on each call.
        /// </summary>
        protected override MyTeamsModel CreateModel()
        {
            return new MyTeamsModel();
        }
    }
}
