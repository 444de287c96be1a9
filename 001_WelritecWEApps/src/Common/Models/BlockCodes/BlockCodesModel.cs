/*
 * Holds a replaceable list of block-code entries for binding, each a SelectedListItemModel
 * value-and-text pair; the setter calls OnPropertyChanged on every assignment, and validation
 * always returns an empty string.
 */
using Welritec.WE.Common.Models;
using System.Collections.ObjectModel;

namespace Welritec.WE.Apps.Common.Models.BlockCodes
{
    public class BlockCodesModel : BaseModel
    {
        private ObservableCollection<SelectedListItemModel> _blockCodes;

        public ObservableCollection<SelectedListItemModel> BlockCodesList
        {
            get => _blockCodes;
            set
            {
                _blockCodes = value;
                OnPropertyChanged(nameof(BlockCodesList));
            }
        }

        public override string GetValidationErrors()
        {
            return string.Empty;
        }
    }
}
