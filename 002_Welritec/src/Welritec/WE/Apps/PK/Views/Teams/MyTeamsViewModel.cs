namespace Welritec.WE.Apps.PK.Views.Teams
{
    using Welritec.WE.Apps.Common.Models.Teams;
    using Welritec.WE.Apps.Common.Services.Features.Teams;
    using Welritec.WE.Apps.Common.ViewModels;
    using Welritec.WE.Common.Enums.Logic;
    using Welritec.WE.ClassLibrary;
    using Xamarin.Forms;
    using Welritec.WE.ClassLibrary.Messages;
    using Welritec.WE.Common.Dtos;
    using Welritec.WE.Common.Dtos.Features.Teams;
    using Xamarin.Essentials;
    using Welritec.WE.Apps.Common.Extensions;
    using Welritec.WE.Apps.Common.Services;
    using Welritec.WE.ClassLibrary.Utilities;
    using Welritec.WE.Common.Dtos.Features.CS;


    /// <summary>
    /// Générique: correspond à son Model et son Service
    /// </summary>
    public class MyTeamsViewModel : AdminViewModelV2<MyTeamsModel, TeamService>
    {
        /// <summary>
        /// Called by the AdminViewModelV2 base to get the model this screen binds to; a new
        /// MyTeamsModel is returned on each call, so no team data carries over from an earlier
        /// instance.
        /// </summary>
        protected override MyTeamsModel CreateModel()
        {
            return new MyTeamsModel();
        }
    }
}
