/*
 * Loads the potential-voter list each time the page appears and exposes it as a bindable
 * collection. It first fetches the available event ids and continues only when there is exactly
 * one. For that event it fetches the voter records and wraps each one in a view model. IsBusy is
 * raised while this runs, and any failure is shown in a popup.
 */
using Welritec.WE.Apps.Common.Helpers.REST;
using Welritec.WE.Apps.Common.ViewModels;
using Welritec.WE.Apps.Common.ViewModels.PK;
using Welritec.WE.Apps.Helpers;
using Welritec.WE.Common.DTOs;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Welritec.WE.Apps.PK.Views.PotentialVoters
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class PotentialVoters : BaseViewModel
    {
        /// <summary>
        /// The load replaces this collection as a whole rather than changing its items.
        /// </summary>
        ObservableCollection<PotentialVotersViewModel> _pVoters;
        public ObservableCollection<PotentialVotersViewModel> PVoters
        {
            get { return _pVoters; }
            set { SetProperty(ref _pVoters, value); }
        }

        public PotentialVoters()
        {
            // The page serves as its own binding context, so XAML bindings such as PVoters and
            // IsBusy read from this instance.
            BindingContext = this;
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            IsBusy = true;

            try
            {
                var eventIds = await RestHelper.GetFromJsonAsync<IEnumerable<int>>(Constants.Voters.GETEventIds ?? "", true);
                // With zero or several ids, PVoters keeps its previous value, which is null on
                // first appearance. For example, the ids [5] produce a request ending in
                // "?eventId=5".
                if (eventIds.Count() == 1)
                {
                    List<PotentialVotersDTO> list = await RestHelper.GetFromJsonAsync<List<PotentialVotersDTO>>(string.Format("{0}?eventId={1}", Constants.Voters.GETPOTENTIALVOTERS, eventIds.FirstOrDefault()), true);

                    PVoters = new ObservableCollection<PotentialVotersViewModel>(list.Select(x => new PotentialVotersViewModel(x)));
                }
            }
            catch (Exception ex)
            {
                // An exception from either request ends up here, so execution still reaches the
                // line that clears IsBusy.
                Popup.Show(ex.Message, "WinElection");
            }

            IsBusy = false;
        }
    }
}
