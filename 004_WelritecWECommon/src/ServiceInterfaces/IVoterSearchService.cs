/*
 * Looks up voters by a CNIC passed as a long number, returning a list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Welritec.WE.Common.DTOs;

namespace Welritec.WE.Common.ServiceInterfaces
{
    public interface IVoterSearchService
    {
        Task<List<VoterDTO>> Search(long cnic);
    }
}
