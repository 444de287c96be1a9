using Welritec.WE.Apps.Common.Models.Teams;
using Welritec.WE.Apps.Common.Services.Features.Teams;
using Welritec.WE.Apps.Common.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Welritec.WE.Apps.PK.Views.Teams
{
	/// <summary>
	/// Its model type is PdTeamsModel, and its data is served through TeamService.
	/// </summary>
	public class PdTeamsViewModel : AdminViewModelV2<PdTeamsModel, TeamService>
	{
		/// <summary>
		/// Each call returns a new, empty model.
		/// </summary>
		protected override PdTeamsModel CreateModel() => new PdTeamsModel();
	}
}
