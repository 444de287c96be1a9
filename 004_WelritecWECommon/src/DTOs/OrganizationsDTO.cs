/*
 * Pairs an organization's numeric id with its display name.
 */
namespace Welritec.WE.Common.DTOs
{
    public class OrganizationsDTO
    {
        public int OrganizationId { get; set; }
        public string Name { get; set; }
    }
}
