/*
 * Loads the current user's marked voters from a new AppDbContext into an observable list the page
 * binds to, with IsBusy raised during the read. The constructor starts the first load through
 * RefreshCommand, so the list fills without the page asking.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Welritec.WE.Apps.Common.EF;
using Welritec.WE.Apps.Common.Extension;
using Welritec.WE.Apps.Common.Models;
using Welritec.WE.Apps.Helpers;
using Xamarin.Forms;

namespace Welritec.WE.Apps.ViewModel
{
    /// <summary>
    /// The voters this user has marked (for PTI), read from the local database; Refresh reads them
    /// again.
    /// </summary>
    public class IdentifiedVotersViewModel : ModelBase
    {
        private bool _isBusy;
        private VoterViewModel _selectedVoter;

        public IdentifiedVotersViewModel()
        {
            RefreshCommand = new Command(async () => await LoadMarkedVoters());
            // The command runs its async lambda without being awaited, so the constructor returns
            // while the first load is still under way.
            RefreshCommand.Execute(null);
        }

        public string Title => "Identified Voters";

        public ObservableCollection<VoterViewModel> MarkedVoters { get; } = new ObservableCollection<VoterViewModel>();

        public VoterViewModel SelectedVoter { get => _selectedVoter; set => SetProperty(ref _selectedVoter, value); }

        public bool IsBusy { get => _isBusy; set => SetProperty(ref _isBusy, value); }

        public ICommand RefreshCommand { get; }

        async Task LoadMarkedVoters()
        {
            IsBusy = true;
            using (var context = new AppDbContext())
            {
                var voters = await context.GetMarkedVoter(Settings.UserName);
                // Clearing first makes each refresh replace the rows instead of appending
                // duplicates; a null result leaves the list empty.
                MarkedVoters.Clear();
                voters?.ForEach(MarkedVoters.Add);
            }
            IsBusy = false;
        }
    }
}
