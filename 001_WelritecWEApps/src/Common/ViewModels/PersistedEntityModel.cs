namespace Welritec.WE.Apps.Common.ViewModels
{
    /// <summary>
    /// Holds the server's base address, on which every endpoint path is built.
    /// </summary>
    public class PersistedEntityModel
    {
        public const string BASE_ADDRESS = "http://localhost:5080";
    }
}
