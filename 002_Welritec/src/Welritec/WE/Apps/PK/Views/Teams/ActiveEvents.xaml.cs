using Welritec.WE.Apps.Common.Helpers.REST;
using Welritec.WE.Apps.Common.Models.Admin;
using Welritec.WE.Apps.Common.Services.Admin;
using Welritec.WE.Apps.Common.Services.Features.Teams;
using Welritec.WE.Apps.Common.ViewModels;
using Welritec.WE.Apps.Common.ViewModels.TeamNAs;
using Welritec.WE.Common.DTOs;
using Welritec.WE.Common.Enums;
using Xamarin.Forms;

namespace Welritec.WE.Apps.PK.Views.Teams
{
    /// <summary>
    /// Adds nothing of its own; all behaviour comes from AdminViewModelV2 with TeamNAsModel and
    /// TeamService.
    /// </summary>
    public class ActiveEventsViewModel : AdminViewModelV2<TeamNAsModel, TeamService>
    {
    }
}
