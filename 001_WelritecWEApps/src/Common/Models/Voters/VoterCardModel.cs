/*
 * Wraps a replaceable collection of VoterListItemModel entries; the setter goes through
 * SetProperty rather than calling OnPropertyChanged directly, and validation always returns an
 * empty string.
 */
using Welritec.WE.Apps.Common.ViewModels.PK;
using Welritec.WE.Common.Models;
using System.Collections.ObjectModel;

namespace Welritec.WE.Apps.Common.Models.Voters
{
    public class VoterCardModel : BaseModel
    {
        private ObservableCollection<VoterListItemModel> _voters;
        public ObservableCollection<VoterListItemModel> Voters
        {
            get => _voters;
            set => SetProperty(ref _voters, value);
        }

        public override string GetValidationErrors()
        {
            return string.Empty;
        }
    }
}
