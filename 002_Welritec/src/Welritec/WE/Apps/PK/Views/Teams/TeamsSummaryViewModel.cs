/*
 * A view model whose only job is to supply a new PositionsModel to the shared admin base, which
 * also uses TeamService.
 */
using System.Net.Http;
using Welritec.WE.Apps.Common.Models.Teams;
using Welritec.WE.Apps.Common.ViewModels;
using Welritec.WE.Apps.Helpers.REST;
using Welritec.WE.Common.Models;
using Xamarin.Forms;

namespace Welritec.WE.Apps.PK.Views.Teams
{
    public class TeamsSummaryViewModel : AdminViewModelV2<PositionsModel, Common.Services.Features.Teams.TeamService>
    {
        protected override PositionsModel CreateModel()
           => new PositionsModel();
    }
}
