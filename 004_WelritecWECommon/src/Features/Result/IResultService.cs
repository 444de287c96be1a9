/*
 * Loads contestants for a polling station within an event and saves one polling station's result
 * asynchronously.
 */
using Welritec.WE.Common.DTOs.Result;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Welritec.WE.Common.Features.Result
{
    public interface IResultService
    {
        Task<IEnumerable<ContestantsListDto>> GetContestantsList(int pollingStationId, int eventId);

        Task SavePollingStationResult(PollingStationsResultDto pollingStationsResultDto);
    }
}
