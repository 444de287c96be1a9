namespace Welritec.WE.Common.Enums
{
    /// <summary>
    /// Any value above None marks a member.
    /// </summary>
    public enum MemberShipType : byte
    {
        None = 0,
    }
}
