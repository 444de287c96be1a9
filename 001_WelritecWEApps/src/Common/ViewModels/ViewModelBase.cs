using Welritec.WE.Apps.Helpers;

namespace Welritec.WE.Apps.Common.ViewModels
{
    /// <summary>
    /// Bindable base of the list-row view models; the same as ModelBase.
    /// </summary>
    public class ViewModelBase : ModelBase
    {
    }
}
