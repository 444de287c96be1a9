/*
 * Holds a search key, a list of people rows as PeopleListViewModel records and one selected item,
 * the key and selection through SetProperty and the list through a setter that always calls
 * OnPropertyChanged; validation always returns an empty string.
 */
using Welritec.WE.Common.Models;
using System.Collections.ObjectModel;

namespace Welritec.WE.Apps.Common.Models.Teams
{
    public class PeopleModel : BaseModel
    {
        private string _searchKey;

        ObservableCollection<PeopleListViewModel> _people;
        SelectedListItemModel _SelectedListItemModel;

        public string SearchKey
        {
            get => _searchKey;
            set => SetProperty(ref _searchKey, value);
        }

        public ObservableCollection<PeopleListViewModel> People
        {
            get => _people;
            set
            {
                _people = value;
                OnPropertyChanged(nameof(People));
            }
        }

        public SelectedListItemModel SelectedListItemModel { get => _SelectedListItemModel; set => SetProperty(ref _SelectedListItemModel, value); }

        public override string GetValidationErrors()
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Plain row record with no change notification; IsNameImage and IsNameStr are separate flags
    /// and nothing here keeps them exclusive.
    /// </summary>
    public class PeopleListViewModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsNameImage { get; set; }
        public bool IsNameStr { get; set; }
        public string UserName { get; set; }
    }
}
