/*
 * Empty model deriving from BaseModel; it adds no members of its own.
 */
using Welritec.WE.Common.DTOs;
using Welritec.WE.Common.Models;

namespace Welritec.WE.Apps.Common.ViewModels.TeamGroups
{
    public class TeamGroupModel:BaseModel
    {
    }

}
