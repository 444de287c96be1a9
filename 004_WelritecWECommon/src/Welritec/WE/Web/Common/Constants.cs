/*
 * Shared constants: integer ids for team positions and team kinds, blob storage container names,
 * role names and icon class strings, grouped into nested static classes.
 */
namespace Welritec.WE.Web.Common
{
    public static class Constants
    {
        /// <summary>
        /// Position ids in the 1010 to 1100 range, mostly ten apart; 1045 and 1085 fall between
        /// those steps.
        /// </summary>
        public const int PdCampIncharge = 1010;
        public const int PdTransportIncharge = 1020;
        public const int __pdCheifPollingAgent = 1030;
        public const int __pdPollingAgent = 1040;
        public const int PdPollingLocationIncharge = 1070;
        public const int PdPoliticalIncharge = 1090;
        public const int PdFoodIncharge = 1100;

        public const int PSCoordinatorId = 1050;
        public const int PSTeamMember = 1060;
        public const int __ucCoordinator = 1080;
        public const int __psCampainCoordinator = 1045;

        /// <summary>
        /// Team kind ids are small numbers (20 to 40), separate from the 1000-range position ids.
        /// </summary>
        public const int __electionTeamId = 20;
        public const int __areaTeam = 25;
        public const int __pollingDayTeam = 30;
        public const int __pollingStationTeam = 40;

        public const int __areaCoordinator = 1085;

        /// <summary>
        /// Container names are lowercase, as Azure Blob Storage requires for container names.
        /// </summary>
        public static class AzureStorageContainers
        {
            public const string Uploads = "uploads";
            public const string ReportTemplates = "reporttemplates";
            public const string PollingStationResults = "pollingstationresults";
        }

        /// <summary>
        /// Role names as strings; their text, including hyphens and case, is the value used, not
        /// the field name.
        /// </summary>
        public static class Roles
        {
            public const string S_CMSMANAGER = "S-CMSMANAGER";
            public const string ADMIN = "ADMIN";
            public const string Universal_Voter_Search = "Universal-Voter-Search";
            public const string Polling_Location_Search = "Polling-Location-Search";
            public const string Constituency_Search = "Constituency-Search";
            public const string CMSAdmin = "CMSAdmin";
        }

        /// <summary>
        /// Font Awesome class pairs: a style prefix such as far followed by an fa- icon name.
        /// </summary>
        public static class IconCodes
        {
            public const string VoterParchiLogoIcon = "far fa-user-tag";
            public const string VoterParchiIcon = "far fa-poll-people";
            public const string VoterListIcon = "far fa-sort-numeric-down";
            public const string GharanaRreportIcon = "far fa-users";
        }
    }
}
