/*
 * Kinds of notification change, each a distinct single bit of a byte.
 */
namespace Welritec.WE.Common.Enums;

public enum NotificationType : byte
{
    New = 0x01,
    UpdatedDenomination = 0x02,
    UpdatedDropoff = 0x04,
    UpdatedSealCode = 0x08,
    UpdatedConsignment = 0x10,
    Delivered = 0x20,
    Cancel = 0x40,
}
