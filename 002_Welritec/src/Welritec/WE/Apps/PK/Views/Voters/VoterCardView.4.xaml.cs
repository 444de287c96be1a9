using Acr.UserDialogs;
using Welritec.WE.Apps.Common.Controls;
using Welritec.WE.Apps.Common.Extensions;
using Welritec.WE.Apps.Common.Infrastructure.Updatables.PK;
using Welritec.WE.Apps.Common.Infrastructure.VoterList.Query;
using Welritec.WE.Apps.Common.Models.User;
using Welritec.WE.Apps.Common.Services;
using Welritec.WE.Apps.Common.Utility;
using Welritec.WE.Apps.Common.ViewModels;
using Welritec.WE.Apps.Common.ViewModels.PK.Cards;
using Welritec.WE.Apps.Common.ViewModels.PK.Voters;
using Welritec.WE.Apps.Common.ViewModels.User;
using Welritec.WE.Apps.Common.Views;
using Welritec.WE.Apps.Common.Views.Form;
using Welritec.WE.Apps.Common.Views.Tables.PK;
using Welritec.WE.Common.Extensions;
using Welritec.WE.Common.Features.Account.DTOs;
using Welritec.WE.Common.Features.PK.VoterForm;
using Welritec.WE.Common.Features.PK.VoterForm.Queries;
using Plugin.ImageResizer;
using Syncfusion.XForms.ProgressBar;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Welritec.WE.Apps.PK.Views.Voters
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VoterCardView : BaseViewModel
    {
    }
}
