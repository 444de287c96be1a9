/*
 * Backs a team picker. Items holds the choices and starts as an empty collection, while
 * SelectedTeam and SearchKey go through SetProperty. MyTeamsViewModel is a plain internal data
 * class with no base type and no change notifications.
 */
using Welritec.WE.Common.DTOs;
using Welritec.WE.Common.Models;
using System;
using System.Collections.ObjectModel;

namespace Welritec.WE.Apps.Common.ViewModels.Teams
{
    public class TeamsModel:BaseModel
    {
        #region PROTECTED

        ObservableCollection<SelectedListItemDto> _items;
        SelectedListItemDto _seletedTeam;
        string _searchKey;

        #endregion

        #region PROPERTIES

        public ObservableCollection<SelectedListItemDto> Items
        {
            get { return _items; }
            set
            {
                // Assigning a new collection notifies bindings once. Items added to the existing
                // collection are reported by ObservableCollection itself.
                _items = value;
                OnPropertyChanged(nameof(Items));
            }
        }


        #endregion

        #region CONSTRUCTORS
        public TeamsModel()
        {
            Items = new ObservableCollection<SelectedListItemDto>();
        }
        #endregion


        #region PROPERTIES

        public SelectedListItemDto SelectedTeam {
            get { return _seletedTeam; }
            set { SetProperty(ref _seletedTeam, value); }
        }
        public string SearchKey { get => _searchKey; set { SetProperty(ref _searchKey, value); } }

        #endregion
    }

    class MyTeamsViewModel
    {
        public int PositionAllocationId { get; set; }
        public string UsesName { get; set; }
        public string Designation { get; set; }
        public string TeamName { get; set; }
        public string ParentTeamName { get; set; }
        public Welritec.WE.Common.Enums.RelationshipStatus RelationshipStatus { get; set; }
        public bool CanManageThisTeam { get; set; }
        public DateTime StartDate { get; set; }
        /// <summary>
        /// EndDate is nullable while StartDate is not, so only the end can be absent.
        /// </summary>
        public DateTime? EndDate { get; set; }
    }
}
