namespace Welritec.WE.Common.Enums
{
    /// <summary>
    /// Political parties
    /// </summary>
    public enum PoliticalParty
    {
        /// <summary>
        /// Numbering starts at 49, so PTI is 50 and each later party is one higher; inserting a
        /// member shifts all later values.
        /// </summary>
        Pro = 49,
        /// <summary>
        /// Pakistan Tehreek-e-Insaf
        /// </summary>
        PTI,
        /// <summary>
        /// Pakistan Peoples Party
        /// </summary>
        PPP,
        /// <summary>
        /// Pakistan Muslim League Nawaz
        /// </summary>
        PMLN,
        /// <summary>
        /// Jamat-e-Islami Pakistan
        /// </summary>
        JI,
        /// <summary>
        /// Awami National Party
        /// </summary>
        ANP,
        /// <summary>
        /// Jamait Ulmai-e Islam (F)
        /// </summary>
        JUIF,
        /// <summary>
        /// Other Party
        /// </summary>
        Other
    }
}
