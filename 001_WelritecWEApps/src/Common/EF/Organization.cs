/*
 * Plain data entity for an organization, with its tier level, active flag and a numeric timestamp.
 */
using Welritec.WE.Common.Enums;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Welritec.WE.Apps.Common.EF
{
    public class Organization
    {
        /// <summary>
        /// The database does not generate Id; the caller must assign it before saving.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public long Id { get; set; }

        [StringLength(255)]
        public string Name { get; set; }

        [StringLength(255)]
        public string NameUr { get; set; }

        public ElectoralTierLevel OrganizationType { get; set; }

        public bool IsActive { get; set; }

        public long TimeStamp { get; set; }
    }
}
