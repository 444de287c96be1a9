/*
 * Binds the generic admin view model base to team position data and the team service, adding only
 * the creation of a fresh model.
 */
using Welritec.WE.Apps.Common;
using Welritec.WE.Apps.Common.Models.Teams;
using Welritec.WE.Apps.Common.Services;
using Welritec.WE.Apps.Common.Services.Features.Teams;
using Welritec.WE.Apps.Common.ViewModels;

namespace Welritec.WE.Apps.PK.Views.Teams
{
    public class PdTeamPositionsViewModel : AdminViewModelV2<TeamPositionsModel, TeamService>
    {
        /// <summary>
        /// Each call returns a new, empty model rather than a shared instance.
        /// </summary>
        protected override TeamPositionsModel CreateModel()
        {
             return new TeamPositionsModel();
        }

        public PdTeamPositionsViewModel() : base()
        {
        }

    }
}
