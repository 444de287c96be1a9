namespace Welritec.WE.Common.Enums
{
    /// <summary>
    /// Outcome of a server call. The HTTP-like values carry their HTTP status code, so a response
    /// code can be cast to ApiStatus; success is exactly 200. The other outcomes lie outside the
    /// HTTP range.
    /// </summary>
    public enum ApiStatus
    {
        OK = 200,
        /// <summary>
        /// A result built from data; same value as OK.
        /// </summary>
        DataResolved = OK,
        NoContent = 204,
        InternalError = 500,
        NotImplemented = 501,

        ConnectionError = 1000,
        ConfigurationIssue,
        InvalidLocation,
        InvalidOperation,
        LocalDbBad,
        DataInBlockExhausted,
        SyncDownFailed,
        AcccountMismatch,
        VoterNotAvailable,
        RequestFailed,
        VoterLogError,
        PartyAffliationLogError,
        VoterPhoneLogError,
        UserGeoLocationLogError,
    }
}
