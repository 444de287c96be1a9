/*
 * Records which constituency and polling station a user picked, with an access tier, and
 * validation requires both picks to be present.
 */
using Welritec.WE.Common.Enums;
using Welritec.WE.Common.Models;

namespace Welritec.WE.Apps.Common.Models.Login
{
    public class UserLocationInfoModel : BaseModel
    {
        private ElectoralTierLevel _geoLocAccessLevel;
        private GeolocationModel _selectedConstituency;
        private GeolocationModel _selectedPollingStation;

        public string Token { get; set; }

        public ElectoralTierLevel AccessLevel
        {
            get => _geoLocAccessLevel;
            set => SetProperty(ref _geoLocAccessLevel, value);
        }

        public GeolocationModel SelectedConstituency
        {
            get => _selectedConstituency;
            set => SetProperty(ref _selectedConstituency, value);
        }

        public GeolocationModel SelectedPollingStation
        {
            get => _selectedPollingStation;
            set => SetProperty(ref _selectedPollingStation, value);
        }

        public override string GetValidationErrors()
        {
            // Messages are appended without a separator, so when both picks are missing the result
            // is "Constituency is requiredPolling Station is required"; an empty result means
            // valid.
            var result = string.Empty;
            // A null selection and a selection whose Id is 0 both count as missing, through the ??
            // 0 fallback.
            if ((SelectedConstituency?.Id ?? 0) == 0)
            {
                result += "Constituency is required";
            }

            if ((SelectedPollingStation?.Id ?? 0) == 0)
            {
                result += "Polling Station is required";
            }

            return result;
        }
    }
}
