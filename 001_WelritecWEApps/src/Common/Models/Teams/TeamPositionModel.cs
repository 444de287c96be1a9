/*
 * Holds a CNIC, a list of people as SelectedListItemDto entries and one selected entry; CNIC and
 * the selection go through SetProperty and validation always returns an empty string.
 */
using Welritec.WE.Common.DTOs;
using Welritec.WE.Common.Models;
using System.Collections.Generic;

namespace Welritec.WE.Apps.Common.Models.Teams
{
    public class TeamPositionModel : BaseModel
    {
        private string _cnic;
        IEnumerable<SelectedListItemDto> _people;

        SelectedListItemDto selectedListItemDTO;

        public string CNIC
        {
            get => _cnic;
            set => SetProperty(ref _cnic, value);
        }

        /// <summary>
        /// Typed as IEnumerable, so the property itself offers no per-item change events; assigning
        /// a new sequence calls OnPropertyChanged.
        /// </summary>
        public IEnumerable<SelectedListItemDto> People
        {
            get => _people;
            set
            {
                _people = value;
                OnPropertyChanged(nameof(People));
            }
        }

        public SelectedListItemDto SelectedListItemDTO
        {
            get => selectedListItemDTO;
            set => SetProperty(ref selectedListItemDTO, value);
        }
        public override string GetValidationErrors()
        {
            return string.Empty;
        }
    }
}
