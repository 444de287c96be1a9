/*
 * Holds one replaceable list of team entries as SelectedListItemModel value-and-text pairs; the
 * setter calls OnPropertyChanged on every assignment and validation always returns an empty
 * string.
 */
using Welritec.WE.Common.Models;
using System.Collections.ObjectModel;


namespace Welritec.WE.Apps.Common.Models.Teams
{
    public class PdTeamsModel : BaseModel
    {
        private ObservableCollection<SelectedListItemModel> _pdTeamsList;

        public ObservableCollection<SelectedListItemModel> PdTeamsList
        {
            get => _pdTeamsList;
            set
            {
                _pdTeamsList = value;
                OnPropertyChanged(nameof(PdTeamsList));
            }
        }

        public override string GetValidationErrors()
        {
            return string.Empty;
        }
    }
}
