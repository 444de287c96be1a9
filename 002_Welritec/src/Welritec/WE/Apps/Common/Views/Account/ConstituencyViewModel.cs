/*
 * Abstract base that fixes AdminViewModel's type argument to UserLocationInfoModel, leaving
 * concrete behaviour to subclasses.
 */
using Welritec.WE.Apps.Common.Models.Login;
using Welritec.WE.Apps.Common.ViewModels;

namespace Welritec.WE.Apps.Common.Views.Account
{
    public abstract class ConstituencyViewModel
        : AdminViewModel<UserLocationInfoModel>
    {
        protected ConstituencyViewModel() { }
    }
}
