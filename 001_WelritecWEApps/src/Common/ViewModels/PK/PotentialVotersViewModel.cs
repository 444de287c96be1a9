using Welritec.WE.Common.DTOs;

namespace Welritec.WE.Apps.Common.ViewModels.PK
{
    /// <summary>
    /// One row of the potential-voters list.
    /// </summary>
    public class PotentialVotersViewModel : PotentialVotersDTO
    {
        public PotentialVotersViewModel(PotentialVotersDTO dto)
        {
            NationalId = dto.NationalId;
            Phone = dto.Phone;
        }
    }
}
