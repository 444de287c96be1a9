/*
 * A flat record of plain settable properties that puts a team, one of its positions with that
 * position's template, and the appointee's personal and polling station details into one object.
 */
using System;
using Welritec.WE.Common.Enums;

namespace Welritec.WE.Common.DTOs.Teams
{
    /// <summary>
    /// One position of a team with its appointee, if any; MemberId is null for a vacant position.
    /// </summary>
    public class TeamPositionsDto
    {
        public int Id { get; set; }
        public int TeamId { get; set; }
        public string TeamName { get; set; }
        public int PositionId { get; set; }
        public string PositionName { get; set; }
        public int PositionTemplateId { get; set; }
        public string PositionTemplateName { get; set; }
        /// <summary>
        /// The position's kind is typed with the PartyType enum.
        /// </summary>
        public PartyType PositionType { get; set; }
        /// <summary>
        /// Nullable, so a position can be held without an appointment date.
        /// </summary>
        public DateTime? AppointmentDate { get; set; }
        public int? MemberId { get; set; }
        public string MemberName { get; set; }
        public string CNIC { get; set; }
        public string Phno { get; set; }
        public string ImageDpUri { get; set; }
        /// <summary>
        /// Nullable independently of MemberId; nothing in this class ties the two together.
        /// </summary>
        public int? VoterId { get; set; }
        public string PollingStationName { get; set; }
        public string PollinStationCode { get; set; }
    }
}
