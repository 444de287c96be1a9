/*
 * Pairs the generic admin view-model base with the block-code model and voter service types.
 */
using Welritec.WE.Apps.Common.Models.BlockCodes;
using Welritec.WE.Apps.Common.Services.Features.Voters;
using Welritec.WE.Apps.Common.ViewModels;

namespace Welritec.WE.Apps.PK.Views.Voters
{
    public class BlockCodesViewModel : AdminViewModelV2<BlockCodesModel, VoterService>
    {
        /// <summary>
        /// Each call returns a newly constructed block-code model rather than a shared instance.
        /// </summary>
        protected override BlockCodesModel CreateModel()
        {
            return new BlockCodesModel();
        }
    }
}
