using Welritec.WE.Apps.Common.Models.Login;
using Welritec.WE.Apps.Common.Services.Features.Account;
using Welritec.WE.Apps.Common.Services.Internal;
using Welritec.WE.Apps.Common.ViewModels;

namespace Welritec.WE.Apps.Common.Views.Account
{
    /// <summary>
    /// Abstract and empty: binds PhoneNumberModel and AccountService as the base's type arguments
    /// for derived pages.
    /// </summary>
    public abstract class GeneratePincodeBase : AdminViewModelV2<PhoneNumberModel, AccountService>
    {
    }
}
