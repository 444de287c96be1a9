/*
 * Byte relationship states; Pending sums to 8 and Approved to 16.
 */
namespace Welritec.WE.Common.Enums
{
    public enum RelationshipStatus : byte
    {
        Unkown = 0,
        Rejected = 2,
        Pending = 2 + 6,
        Approved = 2 + 14,
        Ended = 64,        
    }
}
