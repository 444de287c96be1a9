/*
 * Local copy of a signed-in account, keyed on UserName by AppDbContext; UpdateUserAccount fills it
 * from a profile and first sets every other active row's IsActive to false.
 */
using Welritec.WE.Common.Enums;

using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Welritec.WE.Apps.Common.EF
{
    public class AppUser
    {
        [StringLength(450)]
        public string UserName { get; set; }
        [StringLength(450)]
        public string Name { get; set; }
        [StringLength(450)]
        public string Address { get; set; }
        public UserRole UserRole { get; set; }
        public int? Constituency_Id { get; set; }
        public int? PollingStation_Id { get; set; }
        public string Constituency { get; set; }
        public string PollingStation { get; set; }
        [StringLength(450)]
        public string Designation { get; set; }
        /// <summary>
        /// Holds the profile's CNIC with dashes removed and parsed as a 64-bit integer, e.g.
        /// "12-34" is stored as 1234.
        /// </summary>
        public long? CNIC { get; set; }
        public string ETag { get; set; }
        public bool IsActive { get; set; }
    }
}
