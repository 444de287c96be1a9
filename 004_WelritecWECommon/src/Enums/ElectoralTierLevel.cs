namespace Welritec.WE.Common.Enums
{
    /// <summary>
    /// Tiers of electoral geography; a constituency (House) holds polling districts. Sent to the
    /// server by name.
    /// </summary>
    public enum ElectoralTierLevel
    {
        House = 1,
        PollingDistrict = 2,
    }
}
