namespace Welritec.WE.Common.DTOs
{
    /// <summary>
    /// A person found by a people search.
    /// </summary>
    public class VoterSearchDto
    {
        public int PersonId { get; set; }
        public string UserName { get; set; }
        public string Name { get; set; }
    }
}
