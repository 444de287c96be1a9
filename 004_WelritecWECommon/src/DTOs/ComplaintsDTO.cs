/*
 * Holds one complaint: its category id, grievance code, subject and description text.
 */
namespace Welritec.WE.Common.DTOs
{
    public class ComplaintsDTO
    {
        public int CategoryId { get; set; }
        public string GreivanceCode { get; set; }
        public string Subject { get; set; }
        public string Description { get; set; }
    }
}
