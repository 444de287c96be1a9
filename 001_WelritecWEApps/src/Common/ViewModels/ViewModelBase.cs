using Welritec.WE.Apps.Helpers;

namespace Welritec.WE.Apps.Common.ViewModels
{
    /// <summary>
    /// Bindable base of the list-row view models; the same as BaseModel.
    /// </summary>
    public class ViewModelBase : ModelBase
    {
    }
}
