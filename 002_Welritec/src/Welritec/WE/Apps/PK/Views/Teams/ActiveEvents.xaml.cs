/*
 * Lists events fetched through ApiService.GetEvents and opens a team view for the one the user
 * taps. When the page appears, the list is loaded with a null election. It is reloaded for the
 * current title each time M.Election changes, and both paths write M.ListOfNAs.
 * ActiveEventsViewModel only fixes the generic base to TeamNAsModel and TeamService, and
 * CreateModel supplies the model instance. A tapped item is stored in M.SelectedItem before
 * TeamsView is pushed.
 */
using Welritec.WE.Apps.Common.Helpers.REST;
using Welritec.WE.Apps.Common.Services.Features.Teams;
using Welritec.WE.Apps.Common.ViewModels;
using Welritec.WE.Apps.Common.ViewModels.TeamNAs;
using Welritec.WE.Common.DTOs;
using Welritec.WE.Common.Enums;
using Xamarin.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms.Xaml;

namespace Welritec.WE.Apps.PK.Views.Teams
{
    /// <summary>
    /// Adds no members; it only fixes the model and service types of the generic base.
    /// </summary>
    public class ActiveEventsViewModel : AdminViewModelV2<TeamNAsModel, TeamService>
    {
    }

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActiveEvents : ActiveEventsViewModel
    {

        public ActiveEvents()
        {
            InitializeComponent();

            // Bindings resolve against the page itself, so the XAML reaches M and IsBusy through
            // it.
            BindingContext = this;

            // Each change to M.Election starts a new GetEvents call; an answer for a title the
            // user has since changed is dropped, so a slower earlier call can't overwrite the
            // newer list. A failed fetch is shown in an alert.
            M.PropertyChanged += async (p, q) =>
            {
                if (q.PropertyName == nameof(M.Election))
                {
                    var election = M.Election;
                    try
                    {
                        var events = new System.Collections.ObjectModel.ObservableCollection<Welritec.WE.Common.DTOs.SelectedListItemDto>(
                                        await ApiService.GetEvents(election));
                        if (election == M.Election)
                            M.ListOfNAs = events;
                    }
                    catch (Exception ex)
                    {
                        await DisplayAlert("Message", ex.Message, "Ok");
                    }
                }
            };
        }

        protected override async void OnAppearing()
        {
            // IsBusy is cleared after the fetch whether it succeeded or failed, because the catch
            // below does not rethrow.
            IsBusy = true;

            try
            {
                M.ListOfNAs = new System.Collections.ObjectModel.ObservableCollection<Welritec.WE.Common.DTOs.SelectedListItemDto>(
                                    await ApiService.GetEvents(null));
            }
            catch (Exception ex)
            {
                await DisplayAlert("Message", ex.Message, "Ok");
            }


            IsBusy = false;

            base.OnAppearing();
        }

        protected override TeamNAsModel CreateModel()
        {
            return new TeamNAsModel();
        }


        private async void NAs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Clearing the selection yields null here. The IntValue access below then throws,
                // and the empty catch ends the handler without navigating.
                M.SelectedItem = e.CurrentSelection.FirstOrDefault() as Welritec.WE.Common.DTOs.SelectedListItemDto;

                // An item whose IntValue is null opens TeamsView with 0.
                await Navigation.PushAsync(new TeamsView(M.SelectedItem.IntValue.GetValueOrDefault()));
            }catch
            {
            }
        }
    }
}
