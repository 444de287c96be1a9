using Welritec.WE.Common.Models;

namespace Welritec.WE.Apps.Helpers
{
    /// <summary>
    /// Bindable base of the voter rows; the same as BaseModel.
    /// </summary>
    public class ModelBase : BaseModel
    {
    }
}
