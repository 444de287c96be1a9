/*
 * Loads the teams listed under the team whose id is given to the constructor and shows them as
 * selectable items. Each time the page appears, the list is rebuilt from the API result. Choosing
 * an item pushes a PdTeam page for that item's id.
 */
using Welritec.WE.Apps.Common.Models.Teams;
using Welritec.WE.Apps.Common.Services.Features.Teams;
using Welritec.WE.Apps.Common.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Welritec.WE.Apps.Common.Models;
using Welritec.WE.Common.DTOs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Welritec.WE.Apps.PK.Views.Teams
{
	/// <summary>
	/// Ties the page to its model and service types; CreateModel supplies a fresh, empty
	/// PdTeamsModel.
	/// </summary>
	public class PdTeamsViewModel : AdminViewModelV2<PdTeamsModel, TeamService>
	{
		protected override PdTeamsModel CreateModel() => new PdTeamsModel();
	}

	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PdTeams : PdTeamsViewModel
	{
		public int PsTeamId { get; set; }

		public PdTeams(int psTeamId)
		{
			PsTeamId = psTeamId;
			BindingContext = this;
			InitializeComponent();
		}

		protected override async void OnAppearing()
		{
			base.OnAppearing();

			try
			{
				// On failure the catch shows the exception message, and the list keeps whatever
				// collection it held before this call.
				var list = await ApiService.GetPdTeamsUnderPs(PsTeamId);
				// A new collection is assigned on each load, so items from an earlier appearance
				// are not kept, also when a null or empty result comes back.
				M.PdTeamsList = new System.Collections.ObjectModel.ObservableCollection<SelectedListItemModel>();
				if (list != null && list.Any())
				{
					// An item whose IntValue is null is added with id 0.
					foreach (SelectedListItemDto item in list)
						M.PdTeamsList.Add(new SelectedListItemModel(item.IntValue.GetValueOrDefault(), item.Text));
				}
			}
			catch (Exception ex)
			{
				await DisplayAlert("Error", ex.Message, "Ok");
			}
		}

		private async void PdTeamsCollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Reads the id of the first selected item; a cleared selection, or an item that is not
			// a SelectedListItemModel, yields null.
			int? teamId = (e.CurrentSelection.FirstOrDefault() as SelectedListItemModel)?.IntValue;
			// A cleared selection does nothing.
			if (teamId == null)
				return;

			// Pushes a new PdTeam instance on every selection; that page loads its own data when
			// it appears.
			await Navigation.PushAsync(new PdTeam(teamId.GetValueOrDefault()));
		}


	}
}
