/*
 * Holds the form state for a complaint: a code, subject and description as plain properties, plus
 * the chosen organization, which is the only member here routed through the base class's
 * SetProperty.
 */
using Welritec.WE.Common.Models;
using Welritec.WE.Common.DTOs;

namespace Welritec.WE.Apps.Common.ViewModels.Complaints
{
    public class ComplaintsModel : BaseModel
    {
        #region PROTECTED

        SelectedListItemDto _selectedListItemDTO;

        #endregion

        public ComplaintsModel() : base()
        {

        }

        #region Properties
        
        /// <summary>
        /// Plain auto-properties, so setting them in code raises no change notification.
        /// </summary>
        public string GreivanceCode { get; set; }
        public string Subject { get; set; }
        public string Description { get; set; }

        public SelectedListItemDto SelectedOrganization
        {
            get
            {
                return _selectedListItemDTO;
            }

            set
            {
                SetProperty(ref _selectedListItemDTO, value);
            }
        }



        #endregion
    }
}
