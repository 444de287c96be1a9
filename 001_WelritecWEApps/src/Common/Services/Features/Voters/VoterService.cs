using System.Collections.Generic;
using System.Threading.Tasks;
using Welritec.WE.Apps.Common.Helpers.REST;
using Welritec.WE.Common.DTOs;
using Welritec.WE.Common.Features.Voters;

namespace Welritec.WE.Apps.Common.Services.Features.Voters
{
    /// <summary>
    /// IVoterService over the server's block-code endpoints.
    /// </summary>
    public class VoterService : IVoterService
    {
        public Task<List<SelectedListItemDto>> GetMyTeamsBlockCodes()
        {
            return RestHelper.GetFromJsonAsync<List<SelectedListItemDto>>(Constants.Voters.GETMYTEAMSBLOCKCODES);
        }

        public Task<List<VoterDTO>> GetVotersByBlockCode(int blockCodeId)
        {
            return RestHelper.GetFromJsonAsync<List<VoterDTO>>(Constants.Voters.GETVOTERSBYBLOCKCODE + RestHelper.Query(new { blockCodeId }));
        }
    }
}
