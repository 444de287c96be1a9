namespace Welritec.WE.Apps.Common.Helpers.REST
{
    /// <summary>
    /// Query of a profile request: RestHelper.Get sends it as ?deviceToken=...
    /// </summary>
    public class T
    {
        public T(long deviceToken)
        {
            DeviceToken = deviceToken;
        }

        public long DeviceToken { get; set; }
    }
}
