/*
 * Byte fulfilment states; Applied is 2 and Approved sums to 16.
 */
namespace Welritec.WE.Web.Common.Enums
{
    public enum PositionFulfilmentStatus :byte
    {
        Unknown = 0,
        Applied = 0 + 2,
        Approved = 0 + 2 + 14,
    }
}
