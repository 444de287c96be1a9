using System;
using Xamarin.Forms;
using Welritec.WE.Common.DTOs;
using Welritec.WE.Common.Models;
using Welritec.WE.Common.Enums;

namespace Welritec.WE.Apps.Common.ViewModels.PK
{
    /// <summary>
    /// One row in a voter list, with display strings built once when it is constructed from a
    /// VoterDTO.
    /// </summary>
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

        public VoterListItemModel() { }

        /// <summary>
        /// Name, FatherName and Address stay as raw bytes from the DTO and are not turned into
        /// strings here.
        /// </summary>
        public VoterListItemModel(VoterDTO b)
        {
            Id = b.Id;
            NationalId = b.NationalId;
            Gender = b.Gender;
            Phone = b.Phone;
            PollingStationName = b.PS;
            PollingStationCode = b.PSCode;
            BlockCode = b.BlockCode;
            BlockCodeId = b.BlockCodeId;
            Area = b.Area;
            UC = b.UC;
            NA = b.NA;
            PartyId = b.PartyId;
            SNo = b.SNo;
            GNo = b.GNo;
            Name = b.NameBytes; 
            FatherName = b.FNameBytes;
            Address = b.AddressBytes;
            Age = b.Age;
            // Every row built from a DTO starts green. SyncColor and SyncIcon notify the view, so
            // they can be changed later per row.
            SyncColor = Color.Green;
            // Stays null when the DTO has no editor, so the label can be left empty instead of
            // showing "By ".
            UpdatedBy = b.UpdatedBy != null?"By " + b.UpdatedBy:null;
            // TS is Unix time in milliseconds and 0 or less means no update. The format is 12-hour
            // with AM/PM, in the offset's own zone (UTC for FromUnixTimeMilliseconds).
            UpdatedAt = b.TS > 0 ? "at " + DateTimeOffset.FromUnixTimeMilliseconds(b.TS).ToString("dd-MM-yy hh:mm tt") : null;
            // Any one of these three marks the voter as potential. Otherwise the value is an empty
            // string, not null.
            PotentialString = b.ReadTimeStamp > 0 || b.PreviousPartyId == (int)PoliticalParty.PTI || b.MemberShipType > MemberShipType.None ? "Potential" : "";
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
