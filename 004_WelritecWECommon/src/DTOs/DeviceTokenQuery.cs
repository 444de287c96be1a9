namespace Welritec.WE.Common.DTOs
{
    /// <summary>
    /// Query holder for the device token; its properties go out as query parameters.
    /// </summary>
    public class DeviceTokenQuery
    {
        public DeviceTokenQuery(long deviceToken)
        {
            DeviceToken = deviceToken;
        }

        public long DeviceToken { get; set; }
    }
}
