using Welritec.WE.Common.Models;

namespace Welritec.WE.Apps.Common.ViewModels
{
    /// <summary>
    /// An AdminViewModel that also holds the service it posts through. ApiService is created
    /// before the base constructor runs CreateModel.
    /// </summary>
    public class AdminViewModelV2<TModel, TService> : AdminViewModel<TModel>
        where TModel : BaseModel, new()
        where TService : new()
    {
        public TService ApiService { get; } = new TService();
    }
}
