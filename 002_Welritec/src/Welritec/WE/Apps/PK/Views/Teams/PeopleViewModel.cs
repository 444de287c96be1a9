/*
 * Specializes the generic admin view model base for PeopleModel and TeamService, and its
 * CreateModel override returns a new PeopleModel each time it is called.
 */
using Welritec.WE.Apps.Common.Helpers;
using Welritec.WE.Apps.Common.Models;
using Welritec.WE.Apps.Common.Models.Teams;
using Welritec.WE.Apps.Common.Services.Features.Teams;
using Welritec.WE.Apps.Common.ViewModels;

namespace Welritec.WE.Apps.PK.Views.Teams
{
    public class PeopleViewModel : AdminViewModelV2<PeopleModel, TeamService>
    {

        protected override PeopleModel CreateModel()
        {
            return new PeopleModel();
        }
    }
}
