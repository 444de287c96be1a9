/*
 * Groups four incharge positions, each a PositionModel, with a collection of polling-station team
 * view models for one team screen; validation always returns an empty string.
 */
using Welritec.WE.Apps.Common.ViewModels.PollingStations;
using Welritec.WE.Common.Models;
using System.Collections.ObjectModel;

namespace Welritec.WE.Apps.Common.Models.Teams
{
    public class PdTeamModel : BaseModel
    {
        private PositionModel _campIncharge;
        private PositionModel _foodIncharge;
        private PositionModel _transportIncharge;
        private PositionModel _politicalIncharge;
        private ObservableCollection<TeamViewModel> _pollingStations;

        /// <summary>
        /// Position slots go through SetProperty, so swapping a whole PositionModel can be
        /// reported, but edits to fields of an existing one cannot, since PositionModel has plain
        /// auto-properties.
        /// </summary>
        public PositionModel CampIncharge
        {
            get => _campIncharge;
            set => SetProperty(ref _campIncharge, value);
        }

        public PositionModel FoodIncharge
        {
            get => _foodIncharge;
            set => SetProperty(ref _foodIncharge, value);
        }

        public PositionModel TransportIncharge
        {
            get => _transportIncharge;
            set => SetProperty(ref _transportIncharge, value);
        }

        public PositionModel PoliticalIncharge
        {
            get => _politicalIncharge;
            set => SetProperty(ref _politicalIncharge, value);
        }


        /// <summary>
        /// OnPropertyChanged is called on every assignment; additions and removals inside the
        /// collection are signalled by ObservableCollection itself.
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
