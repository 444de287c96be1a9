namespace Welritec.WE.Common.Enums
{
    /// <summary>
    /// Kind of a voter's contact entry.
    /// </summary>
    public enum ContactType : byte
    {
    }
}
