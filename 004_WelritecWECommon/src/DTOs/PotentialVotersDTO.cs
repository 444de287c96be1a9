/*
 * Holds a potential voter's national ID number and phone number.
 */
namespace Welritec.WE.Common.DTOs
{
    public class PotentialVotersDTO
    {
        public long NationalId { get; set; }
        public string Phone { get; set; }
    }
}
