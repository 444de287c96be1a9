/*
 * Holds selection state for a list of NAs: the collection of choices, the selected entry and an
 * election string. NA_ID and NA_Name are plain properties that raise no notifications.
 */
using Welritec.WE.Common.DTOs;
using Welritec.WE.Common.Models;
using System.Collections.ObjectModel;

namespace Welritec.WE.Apps.Common.ViewModels.TeamNAs
{
    public class TeamNAsModel:BaseModel
    {
        #region PROPERTIES
        public int NA_ID { get; set; }
        public string NA_Name { get; set; }

        private ObservableCollection<SelectedListItemDto> _listOfNAs;
        public ObservableCollection<SelectedListItemDto> ListOfNAs
        {
            get { return _listOfNAs; }
            set
            {
                // Raises the notification by hand so a view bound to ListOfNAs picks up a replaced
                // collection. The constructor assigns an empty collection, so the property is
                // non-null until null is assigned.
                _listOfNAs = value;
                OnPropertyChanged(nameof(ListOfNAs));
            }
        }


        #endregion

        #region CONSTRUCTORS
        public TeamNAsModel()
        {
            ListOfNAs = new ObservableCollection<SelectedListItemDto>();
        }
        #endregion

        #region PROTECTED

        SelectedListItemDto _selectedListItem;
        string _election;

        #endregion
        
        #region PROPERTIES

        public SelectedListItemDto SelectedItem {
            get { return _selectedListItem; }
            set { SetProperty(ref _selectedListItem, value); } }

        public string Election { get => _election; set { SetProperty(ref _election, value); } }


        #endregion
    }


}
