/*
 * Byte vote categories: New, Old and TransferIn carry Active's bit 1; Removed (32) does not.
 */
namespace Welritec.WE.Common.Enums
{
    public enum VoteCategory : byte
    {
        None = 0,
        Active = 1,
        New = 3,
        Old = 5,
        TransferIn = 9,
        Removed = 32
    }
}
