namespace Welritec.WE.Common.Enums;

/// <summary>
/// No member is 0, so an unset status names no state.
/// </summary>
public enum NotificationStatus : byte
{
    Undelivered = 0x01,// not been sent
    Waiting = 0x03,// sent to firebase
    Sent = 0x05,// received by firebase
    Delivered = 0x08,// received by app
    Read = 0x10,// read by the user
    Error = 0x21,
    FirbaseError = 0x41,
    UndefinedUser = 0x45,
}
