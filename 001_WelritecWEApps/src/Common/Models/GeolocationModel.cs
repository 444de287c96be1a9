/*
 * Describes one geographic unit by numeric Id, Code, Name and an ElectoralTierLevel tier, with
 * each field going through SetProperty; UserLocationInfoModel holds two of these for the chosen
 * constituency and polling station and treats Id 0 as no selection.
 */
using Welritec.WE.Common.Enums;
using Welritec.WE.Common.Models;

namespace Welritec.WE.Apps.Common.Models
{
    public class GeolocationModel : BaseModel
    {
        private int _id;
        private string _code;
        private ElectoralTierLevel _geolocationType;
        private string _name;

        public int Id
        {
            get => _id;
            set => SetProperty(ref _id, value);
        }

        public string Code
        {
            get => _code;
            set => SetProperty(ref _code, value);
        }

        public ElectoralTierLevel GeolocationType
        {
            get => _geolocationType;
            set => SetProperty(ref _geolocationType, value);
        }

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        /// <summary>
        /// Returns null, so this model never reports a validation error.
        /// </summary>
        public override string GetValidationErrors()
        {
            return null;
        }
    }
}
