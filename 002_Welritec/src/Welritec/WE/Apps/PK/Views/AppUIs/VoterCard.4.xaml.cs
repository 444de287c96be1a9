using Welritec.WE.Apps.Common.Models.PK;
using Welritec.WE.Apps.Common.ViewModels;
using Welritec.WE.Apps.Common.ViewModels.PK;
using Welritec.WE.Apps.Common.Views;
using Welritec.WE.Apps.PK.Pages;
using Syncfusion.SfChart.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Welritec.WE.Apps.PK.Views.AppUIs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VoterCard : BaseViewModel
    {
       
    }
    /// <summary>
    /// VoterCard.xaml creates this as its binding context, so it must keep a public parameterless
    /// constructor.
    /// </summary>
    public class voter
    {
        public string Name { get; set; }

    }
}
