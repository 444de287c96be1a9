/*
 * Abstract view model tying UserInfoModel to AccountService through AdminViewModelV2, so
 * subclasses inherit that pairing.
 */
using Welritec.WE.Apps.Common.Models.Login;
using Welritec.WE.Apps.Common.Services.Features.Account;
using Welritec.WE.Apps.Common.ViewModels;

using Xamarin.Forms;

namespace Welritec.WE.Apps.Common.Views.Account
{
    public abstract class BasicInfoViewModel : AdminViewModelV2<UserInfoModel, AccountService>
	{
		/// <summary>
		/// Protected, so only subclasses can construct it; it just runs the parameterless base
		/// constructor.
		/// </summary>
		protected BasicInfoViewModel() : base()
		{

		}



	}
}
