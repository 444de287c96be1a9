/*
 * Plain data holder pairing a name with remarks, both settable strings.
 */
namespace Welritec.WE.Apps.PK.Views.AppUIs
{
    public class Item
    {
        /// <summary>
        /// Starts null and nothing validates it.
        /// </summary>
        public string Name { get; set; }
        public string Remarks { get; set; }
    }
}
