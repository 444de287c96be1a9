namespace Welritec.WE.Models
{
    /// <summary>
    /// A new team member as entered on the new-member tab; Picture is the base64 photo.
    /// </summary>
    public class NewMemberInfo
    {
        public string PersonName { get; set; }
        public string Cnic { get; set; }
        public string MobileNumber { get; set; }
        public string Designation { get; set; }
        public string Team { get; set; }
        public string Picture { get; set; }
    }
}
