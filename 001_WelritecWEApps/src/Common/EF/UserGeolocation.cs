/*
 * Assigns a user, by ApplicationUserId, to one location at a tier level from FromDate until an
 * optional ThruDate.
 */
using Welritec.WE.Common.Enums;
using System;

namespace Welritec.WE.Apps.Common.EF
{
    public class UserGeolocation
    {
        public string ApplicationUserId { get; set; }
        public int LocationId { get; set; }
        public ElectoralTierLevel GeolocationType { get; set; }
        public DateTimeOffset FromDate { get; set; }

        public DateTimeOffset? ThruDate { get; set; }

        public bool IsActive { get; set; }
    }
}
