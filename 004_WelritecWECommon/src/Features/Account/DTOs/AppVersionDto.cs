namespace Welritec.WE.Common.Features.Account.DTOs
{
    /// <summary>
    /// The latest app version the server knows, e.g. "1.0".
    /// </summary>
    public class AppVersionDto
    {
        public string Version { get; set; }
        public bool ForceUpdate { get; set; }
    }
}
