/*
 * Links a person id to a position id and a position template id.
 */
namespace Welritec.WE.Common.Features.Team.DTOs
{
    public class PersonPositionDto
    {
        public int PersonId { get; set; }
        public int PositionId { get; set; }
        public int PositionTemplateId { get; set; }
    }
}
