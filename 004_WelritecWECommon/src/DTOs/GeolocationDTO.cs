/*
 * Names one electoral area by id, code and name, with Type giving its tier.
 */
using Welritec.WE.Common.Enums;

namespace Welritec.WE.Common.DTOs
{
    public class GeolocationDTO
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public ElectoralTierLevel Type { get; set; }
    }
}
