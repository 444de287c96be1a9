namespace Welritec.WE.Apps.PK
{
    using Welritec.WE.Apps.Common.ViewModels;

    public static class Constants
    {
        public class Voters
        {
            /// <summary>
            /// Search endpoint, built from the shared base address.
            /// </summary>
            public const string VOTERS_SEARCH = PersistedEntityModel.BASE_ADDRESS + "/api/Voters/Search";
        }
    }
}
