/*
 * Ties PsTeamModel to TeamService through the generic admin view model base, with nullable
 * reference checks turned off.
 */
#nullable disable
using Welritec.WE.Apps.Common.Models.Teams;
using Welritec.WE.Apps.Common.Services.Features.Teams;
using Welritec.WE.Apps.Common.ViewModels;

namespace Welritec.WE.Apps.PK.Views.Teams
{
    public class PsTeamViewModel : AdminViewModelV2<PsTeamModel, TeamService>
    {
        /// <summary>
        /// Each call returns a new model that holds only default values.
        /// </summary>
        protected override PsTeamModel CreateModel()
        {
            return new PsTeamModel();
        }

        public PsTeamViewModel()
        {

        }
    }
}
