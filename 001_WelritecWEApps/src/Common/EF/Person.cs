/*
 * Plain entity for a person: personal and contact details, an optional link to a voter, and
 * optional ids placing the person in the electoral geography from province down to polling
 * station.
 */
using Welritec.WE.Common.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Welritec.WE.Apps.Common.EF
{
    public class Person
    {
        public Person()
        {
        }

        /// <summary>
        /// Id is not generated by the database; the caller must assign it before saving.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public long Id { get; set; }

        /// <summary>
        /// Nullable, so a person can exist without a linked voter.
        /// </summary>
        public int? VoterId { get; set; }

        [StringLength(255)]
        public string Name { get; set; }

        [StringLength(255)]
        public string FatherName { get; set; }

        public DateTime? DateOfBirth { get; set; }

        public DateTime? JoiningDate { get; set; }

        public Gender Gender { get; set; }

        [StringLength(16)]
        public string LandlineNo { get; set; }

        [StringLength(128)]
        public string Email { get; set; }

        [StringLength(255)]
        public string PresentAddress { get; set; }

        [StringLength(255)]
        public string PermanentAddress { get; set; }

        /// <summary>
        /// Qualification_Id is a non-nullable byte, so an unset value is stored as 0 rather than
        /// null.
        /// </summary>
        public Byte Qualification_Id { get; set; }

        [StringLength(255)]
        public string QualificationOther { get; set; }

        /// <summary>
        /// Each geography id is nullable, so any level can be left empty independently of the
        /// others.
        /// </summary>
        public int? Province_Id { get; set; }

        public int? District_Id { get; set; }

        public int? Tehsil_Id { get; set; }

        public int? NationalConstituency_Id { get; set; }

        public int? ProvincialConstituency_Id { get; set; }

        public int? UnionCouncil_Id { get; set; }

        public int? Area_Id { get; set; }

        public int? ElectoralBlockCode_id { get; set; }

        public int? PollingStation_Id { get; set; }

        /// <summary>
        /// Capped at 450 characters, the same limit AppUser applies to its string fields.
        /// </summary>
        [StringLength(450)]
        public string AspnetUser_Id { get; set; }

        /// <summary>
        /// Stored as a long, like the other entities here, rather than as a DateTime.
        /// </summary>
        public long TimeStamp { get; set; }
    }
}
