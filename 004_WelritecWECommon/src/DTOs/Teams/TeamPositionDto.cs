/*
 * Declares a team position type that holds no properties of its own.
 */
namespace Welritec.WE.Common.DTOs.Teams
{
    public class TeamPositionDto
    {
    }
}
