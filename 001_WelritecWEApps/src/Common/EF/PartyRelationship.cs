/*
 * Plain entity linking a person (Person_Id, a long like Person.Id) to an organization
 * (Organization_Id, a long like Organization.Id), with a role on each side and a period of
 * validity.
 */
using Welritec.WE.Common.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Welritec.WE.Apps.Common.EF
{
    public class PartyRelationship
    {
        /// <summary>
        /// Id is not generated by the database, so it must be set before saving.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Id { get; set; }

        public long Person_Id { get; set; }

        public long Organization_Id { get; set; }

        public PartyRole PersonRole { get; set; }

        public PartyRole OrganizationRole { get; set; }

        public int? PartyPosition_Id { get; set; }

        /// <summary>
        /// Both dates declare a SQL date column type; a null ThruDate leaves the period without an
        /// end.
        /// </summary>
        [Column(TypeName = "date")]
        public DateTimeOffset FromDate { get; set; }

        [Column(TypeName = "date")]
        public DateTimeOffset? ThruDate { get; set; }

        [StringLength(255)]
        public string Tag { get; set; }

        [StringLength(2000)]
        public string Comments { get; set; }

        /// <summary>
        /// Unlike the other entities, TimeStamp here is a DateTime rather than a long.
        /// </summary>
        public DateTime TimeStamp { get; set; }

        public bool IsActive { get; set; }
    }
}
