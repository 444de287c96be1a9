using Welritec.WE.Common.DTOs.Teams;

namespace Welritec.WE.Apps.Common.ViewModels.PollingStations
{
    /// <summary>
    /// A polling-station row of the team pages: a team position as TeamPositionsDto carries it.
    /// </summary>
    public class TeamViewModel : TeamPositionsDto
    {
    }
}
