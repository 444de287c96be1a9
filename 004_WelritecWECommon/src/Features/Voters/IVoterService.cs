/*
 * Lists the block codes of the caller's teams, then returns voters for a chosen block code id.
 */
using Welritec.WE.Common.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Welritec.WE.Common.Features.Voters
{
    public interface IVoterService
    {
        Task<List<SelectedListItemDto>> GetMyTeamsBlockCodes();
        Task<List<VoterDTO>> GetVotersByBlockCode(int blockCodeId);
    }
}
