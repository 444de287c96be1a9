/*
 * Pairs one coordinator position with a collection of polling-station team view models; the
 * position goes through SetProperty, the collection setter calls OnPropertyChanged on each
 * assignment, and validation always returns an empty string.
 */
using Welritec.WE.Apps.Common.ViewModels.PollingStations;
using Welritec.WE.Common.Models;
using System.Collections.ObjectModel;

namespace Welritec.WE.Apps.Common.Models.Teams
{
    public class PsTeamModel : BaseModel
    {
        private PositionModel _pollingLocationCoordinator;
        private ObservableCollection<TeamViewModel> _pollingStations;

        public PositionModel PollingLocationCoordinator
        {
            get => _pollingLocationCoordinator;
            set => SetProperty(ref _pollingLocationCoordinator, value);
        }

        /// <summary>
        /// Adds and removes within the collection are reported by ObservableCollection, not by this
        /// setter.
        /// </summary>
        public ObservableCollection<TeamViewModel> PollingStations
        {
            get => _pollingStations;
            set
            {
                _pollingStations = value;
                OnPropertyChanged(nameof(PollingStations));
            }
        }

        public override string GetValidationErrors()
        {
            return string.Empty;
        }
    }
}
