/*
 * Lists the teams returned by ApiService.GetMyTeams and opens a summary for a team when one is
 * selected. Each time the page appears, it fetches the teams again and maps each DTO into a
 * TeamsListModel on M.MyTeams. Any failure is reported in an alert. The page is its own binding
 * context, so the XAML binds to SyncCommand, which pushes the ActiveEvents page.
 */
using Welritec.WE.Apps.Common.Models.Teams;
using Welritec.WE.Apps.Common.Services;
using Welritec.WE.Apps.Common.ViewModels;
using Welritec.WE.Apps.Helpers;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Welritec.WE.Apps.PK.Views.Teams
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MyTeams : MyTeamsViewModel
	{
		public ICommand SyncCommand { get; private set; }
		public MyTeams()
		{
			SyncCommand = new Command(() =>
			{
				Device.BeginInvokeOnMainThread(async () =>
				{
					await Navigation.PushAsync(new ActiveEvents());
				});
			});
			// SyncCommand is assigned before this point because it is an auto-property that raises
			// no change notification, so bindings would not pick up a later assignment.
			BindingContext = this;
			InitializeComponent();
		}
		protected override async void OnAppearing()
		{
			IsBusy = true;
            try
            {
				var myTeams = await ApiService.GetMyTeams();
				var _myTeams = new ObservableCollection<Welritec.WE.Common.Features.Team.DTOs.TeamsDto>(myTeams);
				// A new collection is assigned rather than cleared, so every OnAppearing rebuilds
				// the cards from scratch, and an empty result clears the previous list.
				M.MyTeams = new ObservableCollection<TeamsListModel>();
				if (_myTeams.Any())
				{
					foreach (var item in _myTeams)
					{
						M.MyTeams.Add(new TeamsListModel
						{
							TeamId = item.TeamId,
							RelationshipStatus = item.RelationshipStatus,
							FromDateStr = item.FromDate.ToString("dd MMM yyyy"),
							CanManageThisTeam = item.CanManageThisTeam,
							ParentTeamName = item.ParentTeamName,
							TeamName = item.TeamName,
							Designation = item.Designation
						});
					}
				}
			}
            catch (Exception exc)
            {
				await DisplayAlert("Message", exc.Message, "Ok");
            }
			// This sits after the try/catch, so the base call and the reset of IsBusy also happen
			// when loading fails.
			base.OnAppearing();
			IsBusy = false;
		}
		private async void CollectionList_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var selectedTeamId = (e.CurrentSelection.FirstOrDefault() as TeamsListModel)?.TeamId;
			// A cleared selection gives null here, and a team the user cannot manage gives false,
			// so in both cases nothing opens.
			if ((e.CurrentSelection.FirstOrDefault() as TeamsListModel)?.CanManageThisTeam==true)
            {
				try
				{
					await Navigation.PushAsync(new TeamsSummary(selectedTeamId.GetValueOrDefault()));
				}
				catch (Exception exc)
				{
					Popup.Show(exc.Message, "WinElection");
				}
			}
		}
	}
}
