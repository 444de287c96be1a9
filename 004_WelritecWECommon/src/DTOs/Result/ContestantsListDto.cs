/*
 * Declares a result type that holds no properties of its own.
 */
namespace Welritec.WE.Common.DTOs.Result
{
    public class ContestantsListDto
    {
    }
}
