using Xamarin.Forms;

namespace Welritec.WE.Apps.Forms
{
    /// <summary>
    /// The Picker the wizard pages style by type.
    /// </summary>
    public class CustomPicker : Picker
    {
    }
}
