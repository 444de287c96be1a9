/*
 * Wraps one voter record for display in a list. The DTO constructor copies fields from a VoterDTO
 * and builds three display strings. The properties that can change after display (phone, party,
 * sync color and icon, visibility and update info) raise change notifications through the base
 * view model. Name, father name and address stay as the raw byte arrays taken from the DTO.
 */
using System;
using Xamarin.Forms;
using Welritec.WE.Common.DTOs;
using Welritec.WE.Common.Models;
using Welritec.WE.Common.Enums;

namespace Welritec.WE.Apps.Common.ViewModels.PK
{
    public class VoterListItemModel : ViewModelBase
    {
        #region FIELDS

        private string _phone;        
        private int _partyId;
        private string _updateAt;
        private Color _syncColor;
        private string _updatedBy;
        private bool _visible;
        private string _syncIcon;

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Leaves every property at its default; only the DTO constructor sets SyncColor to green.
        /// </summary>
        public VoterListItemModel() { }

        public VoterListItemModel(VoterDTO voter)
        {
            Id = voter.Id;
            NationalId = voter.NationalId;
            Gender = voter.Gender;
            Phone = voter.Phone;
            PollingStationName = voter.PS;
            PollingStationCode = voter.PSCode;
            BlockCode = voter.BlockCode;
            BlockCodeId = voter.BlockCodeId;
            Area = voter.Area;
            UC = voter.UC;
            NA = voter.NA;
            PartyId = voter.PartyId;
            SNo = voter.SNo;
            GNo = voter.GNo;
            Name = voter.NameBytes; 
            FatherName = voter.FNameBytes;
            Address = voter.AddressBytes;
            Age = voter.Age;
            SyncColor = Color.Green;
            // A null UpdatedBy stays null rather than becoming "By "; a name X becomes "By X".
            UpdatedBy = voter.UpdatedBy != null?"By " + voter.UpdatedBy:null;
            // TS is read as Unix milliseconds. FromUnixTimeMilliseconds gives an offset of zero,
            // so the text shows UTC clock time in 12-hour form with an AM/PM marker. A TS of zero
            // or less gives null.
            UpdatedAt = voter.TS > 0 ? "at " + DateTimeOffset.FromUnixTimeMilliseconds(voter.TS).ToString("dd-MM-yy hh:mm tt") : null;
            // Any one of three conditions gives "Potential": a positive ReadTimeStamp, a previous
            // party equal to PoliticalParty.PTI, or a membership type above MemberShipType.None.
            // Otherwise the value is an empty string, not null.
            PotentialString = voter.ReadTimeStamp > 0 || voter.PreviousPartyId == (int)PoliticalParty.PTI || voter.MemberShipType > MemberShipType.None ? "Potential" : "";
        }

        #endregion

        #region PROPERTIES

        public int Id { get; set; }
        public long NationalId { get; set; }
        public Gender Gender { get; set; }
        /// <summary>
        /// Only Phone, PartyId, UpdatedBy, Visible, UpdatedAt, SyncColor and SyncIcon raise change
        /// notifications. Other properties set after binding will not refresh the view.
        /// </summary>
        public string Phone { get => _phone; set => SetProperty(ref _phone, value); }
        public string PollingStationName { get; set; }
        public string PollingStationCode { get; set; }
        public string BlockCode { get; set; }
        public int BlockCodeId { get; set; }
        public string Area { get; set; }
        public string UC { get; set; }
        public string NA { get; set; }
        public int PartyId { get => _partyId; set => SetProperty(ref _partyId, value); }        
        public string PotentialString { get; set; }
        public short SNo { get; set; }
        public string GNo { get; set; }
        public byte[] Name { get; set; }
        
        public byte[] FatherName { get; set; }
        
        public byte Age { get; set; }
        
        public byte[] Address { get; set; }
        /// <summary>
        /// PA is not set by the DTO constructor, so it stays null unless assigned directly.
        /// </summary>
        public string PA { get; set; }
        
        public string UpdatedBy { get => _updatedBy; set => SetProperty(ref _updatedBy, value); }
        public bool Visible { get => _visible; set => SetProperty(ref _visible, value); }
        
        public string UpdatedAt { get => _updateAt; 
            set => SetProperty(ref _updateAt, value); 
        }

        public Color SyncColor {
            get => _syncColor; set => SetProperty(ref _syncColor, value); }
        
        public string SyncIcon { get => _syncIcon; set => SetProperty(ref _syncIcon, value); }

        #endregion
    }
}
