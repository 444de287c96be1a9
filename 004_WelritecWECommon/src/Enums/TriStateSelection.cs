namespace Welritec.WE.Common.Enums
{
    /// <summary>
    /// Tri-State Selection options
    /// </summary>
    public enum TriStateSelection : byte
    {
        /// <summary>
        /// Inherited is 0, so an unset selection falls back to Inherited.
        /// </summary>
        Inherited = 0,
        No = 1,
        Yes = 2
    }
}
