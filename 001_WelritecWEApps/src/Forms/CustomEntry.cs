using Xamarin.Forms;

namespace Welritec.WE.Apps.Forms
{
    /// <summary>
    /// The Entry the wizard pages style by type.
    /// </summary>
    public class CustomEntry : Entry
    {
    }
}
