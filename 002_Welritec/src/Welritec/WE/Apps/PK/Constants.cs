/*
 * Groups the string constants used by the PK app: account routes are re-exported from the shared
 * Apps constants, and the voter-search URL is built here. There is also one static app-wide flag.
 */
namespace Welritec.WE.Apps.PK
{
    using Welritec.WE.Apps.Common.ViewModels;

    public static class Constants
    {
        /// <summary>
        /// Static, so a single value is shared by every reader across the process.
        /// </summary>
        public static bool AppRunning { get; set; }

        public class Account
        {
            public const string GETPROFILESTATUS = Apps.Constants.Account.GETPROFILESTATUS;
            public const string GETPROFILE = Apps.Constants.Account.GETPROFILE;
            public const string ADDNEWUSER = Apps.Constants.Account.ADDNEWUSER;
            public const string UPDATEPROFILEPICTURE = Apps.Constants.Account.UPDATEPROFILEPICTURE;
        }

        public class Voters
        {
            /// <summary>
            /// Built at compile time from BASE_ADDRESS. SearchVoter appends "?cnic=" and the
            /// 13-digit number to this URL.
            /// </summary>
            public const string VOTERS_SEARCH = PersistedEntityModel.BASE_ADDRESS + "/api/Voters/Search";
            public const string GETEventIds = Apps.Constants.Voters.GETEventIds;
            public const string GETPOTENTIALVOTERS = Apps.Constants.Voters.GETPOTENTIALVOTERS;
        }
    }
}
