/*
 * Ties the generic admin view model to team records and the team service.
 */
using Welritec.WE.Apps.Common.Models.Teams;
using Welritec.WE.Apps.Common.Services.Features.Teams;
using Welritec.WE.Apps.Common.ViewModels;
using Xamarin.Forms;

namespace Welritec.WE.Apps.PK.Views.Teams
{
    public class PdTeamViewModel : AdminViewModelV2<PdTeamModel, TeamService>
    {
        protected override PdTeamModel CreateModel()
        {
            // Each call yields a fresh default team model, so no instance is shared.
            return new PdTeamModel();
        }
    }
}
