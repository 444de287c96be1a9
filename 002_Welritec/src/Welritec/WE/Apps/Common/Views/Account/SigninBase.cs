/*
 * Abstract base that fixes AdminViewModelV2 to a PinCodeModel and an AccountService; it declares
 * no members of its own.
 */
using Welritec.WE.Apps.Common.Services.Features.Account;
using Welritec.WE.Apps.Common.ViewModels;
using Welritec.WE.Apps.Common.Models.Login;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Welritec.WE.Apps.Common.Views;

namespace Welritec.WE.Apps.Common.Views.Account
{
    /// <summary>
    /// ログインパスワード認証画面
    /// </summary>
    public abstract class SigninBase : AdminViewModelV2<PinCodeModel, AccountService>
    {

        /// <summary>
        /// Protected and empty, so only subclasses can construct it, and it adds nothing to the
        /// implicitly called base constructor.
        /// </summary>
        protected SigninBase() {
        }
    }
}
